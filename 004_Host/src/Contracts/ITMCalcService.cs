/*
 * WCF service contract under the name ITMCalcService in the tempuri.org namespace, covering route
 * calculation, consignment calculation, tariff code lookup and calculation counts. Every operation
 * takes an InstanceInfo, and most also take a culture name for localised results. All operations
 * except GetProductManagerState declare a string fault, so callers receive failures as
 * FaultException<string>. ServiceKnownType lets RouteHeaderCons instances pass through the
 * operations that carry routes.
 */
using System;
using System.ServiceModel;
using LordaLia.Tariff.TariffProviderContracts;

namespace PrivaFen
{
    /// <summary>
    /// Контракт сервиса расчета маршрутов и стоимости перевозок
    /// </summary>
    [ServiceContract(Name = "ITMCalcService", Namespace = "http://tempuri.org/")]
    public interface ITMCalcService
    {
        /// <summary>
        /// Declares no fault contract, so a failure here reaches the client only as a plain,
        /// untyped fault.
        /// </summary>
        [OperationContract]
        ProductManagerState GetProductManagerState(InstanceInfo instInfo);

        /// <summary>
        /// Because RouteHeaderCons is a known type here, a RouteHeaderCons can be sent where a
        /// RouteHeader is declared.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(string))]
        [ServiceKnownType(typeof(RouteHeaderCons))]
        RouteCalcResult CalculateRoute(DateTime onDate, RouteHeader routeHeader, InstanceInfo instInfo, string cultureName);

        [OperationContract]
        [FaultContract(typeof(string))]
        [ServiceKnownType(typeof(RouteHeaderCons))]
        RouteConsCalcResult CalculateRouteCons(DateTime onDate, RouteHeaderCons routeHeader, InstanceInfo instInfo, string cultureName);

        [OperationContract]
        [FaultContract(typeof(string))]
        ConsCalcResultExt CalculateCons(DateTime onDate, Consignment cons, CurrencyRate[] userRates, InstanceInfo instInfo, string cultureName);

        /// <summary>
        /// Works like CalculateCons, but the caller also supplies the route, so the consignment is
        /// priced along that route.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(string))]
        [ServiceKnownType(typeof(RouteHeaderCons))]
        ConsCalcResultExt CalculateConsWithRoute(DateTime onDate, Consignment cons, RouteCons route, CurrencyRate[] userRates, InstanceInfo instInfo, string cultureName);

        [OperationContract]
        [FaultContract(typeof(string))]
        CodeTariff[] GetTariffCodes(InstanceInfo instInfo, string cultureName);

        [OperationContract]
        [FaultContract(typeof(string))]
        CalcCountInfo GetClientCalculationCount(InstanceInfo instInfo);
    }
}
