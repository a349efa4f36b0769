using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace LordaLia.Tariff.TariffProviderContracts
{
    /// <summary>
    /// A WCF service contract for tariff and route calculation. Callers either send a Consignment,
    /// with or without a precomputed RouteCons, or send route headers to get distances and traces.
    /// Every operation takes a calculation date, most accept a culture name, and all declare
    /// ArgumentException and NotImplementedException faults.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface ITariffProvider
    {
        /// <summary>
        /// The consignment carries its own RouteHeader. The service works out the route from it
        /// before calculating charges.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotImplementedException))]
        ConsCalcResult CalculateCons(DateTime onDate, Consignment cons, CurrencyRate[] userRates, string cultureName = "");

        /// <summary>
        /// The caller supplies the RouteCons, for example one returned by CalculateRouteCons,
        /// alongside the consignment.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotImplementedException))]
        ConsCalcResult CalculateConsWithRoute(DateTime onDate, Consignment cons, RouteCons route, CurrencyRate[] userRates, string cultureName = "");

        [OperationContract]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotImplementedException))]
        RouteCalcResult CalculateRoute(DateTime onDate, RouteHeader routeHeader, string cultureName = "");

        /// <summary>
        /// Takes a RouteHeaderCons. The result's RouteCons holds separate Route objects for supply,
        /// the direct trip and the return trip.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotImplementedException))]
        RouteConsCalcResult CalculateRouteCons(DateTime onDate, RouteHeaderCons routeHeader, string cultureName = "");

        /// <summary>
        /// Gives one RouteConsCalcResult per header inside
        /// RouteConsListCalcResult.RouteConsCalcResults, with overall status fields on the wrapper.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotImplementedException))]
        RouteConsListCalcResult CalculateRouteConsList(DateTime onDate, List<RouteHeaderCons> routeHeaders, string cultureName = "");

        [OperationContract]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotImplementedException))]
        List<CodeTariff> GetCodeTariff(string cultureName = "");

        /// <summary>
        /// Returns a single count for one client id, whereas ICalcData.GetClientCalculationInfo
        /// takes a list of ids.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotImplementedException))]
        int GetClientCalculationCount(string clientID);
    }
}
