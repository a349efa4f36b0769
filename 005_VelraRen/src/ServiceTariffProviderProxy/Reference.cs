using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

using LordaLia.Tariff.TariffProviderContracts;

namespace FenviTo.ServiceTariffProviderProxy
{
    /// <summary>
    /// Контракт сервиса расчета маршрутов и стоимости перевозок
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "ServiceTariffProviderProxy.ITMCalcService")]
    internal interface ITMCalcService
    {
        [OperationContract(Action = "http://tempuri.org/ITMCalcService/GetProductManagerState",
            ReplyAction = "http://tempuri.org/ITMCalcService/GetProductManagerStateResponse")]
        ProductManagerState GetProductManagerState(InstanceInfo instInfo);

        [OperationContract(Action = "http://tempuri.org/ITMCalcService/CalculateRoute",
            ReplyAction = "http://tempuri.org/ITMCalcService/CalculateRouteResponse")]
        [FaultContract(typeof(string), Action = "http://tempuri.org/ITMCalcService/CalculateRouteStringFault",
            Name = "string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/")]
        [ServiceKnownType(typeof(RouteHeaderCons))]
        RouteCalcResult CalculateRoute(DateTime onDate, RouteHeader routeHeader, InstanceInfo instInfo, string cultureName);

        [OperationContract(Action = "http://tempuri.org/ITMCalcService/CalculateRouteCons",
            ReplyAction = "http://tempuri.org/ITMCalcService/CalculateRouteConsResponse")]
        [FaultContract(typeof(string), Action = "http://tempuri.org/ITMCalcService/CalculateRouteConsStringFault",
            Name = "string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/")]
        [ServiceKnownType(typeof(RouteHeaderCons))]
        RouteConsCalcResult CalculateRouteCons(DateTime onDate, RouteHeaderCons routeHeader, InstanceInfo instInfo, string cultureName);

        [OperationContract(Action = "http://tempuri.org/ITMCalcService/CalculateCons",
            ReplyAction = "http://tempuri.org/ITMCalcService/CalculateConsResponse")]
        [FaultContract(typeof(string), Action = "http://tempuri.org/ITMCalcService/CalculateConsStringFault",
            Name = "string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/")]
        ConsCalcResultExt CalculateCons(DateTime onDate, Consignment cons, CurrencyRate[] userRates, InstanceInfo instInfo, string cultureName);

        [OperationContract(Action = "http://tempuri.org/ITMCalcService/CalculateConsWithRoute",
            ReplyAction = "http://tempuri.org/ITMCalcService/CalculateConsWithRouteResponse")]
        [FaultContract(typeof(string), Action = "http://tempuri.org/ITMCalcService/CalculateConsWithRouteStringFault",
            Name = "string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/")]
        [ServiceKnownType(typeof(RouteHeaderCons))]
        ConsCalcResultExt CalculateConsWithRoute(DateTime onDate, Consignment cons, RouteCons route, CurrencyRate[] userRates, InstanceInfo instInfo, string cultureName);

        [OperationContract(Action = "http://tempuri.org/ITMCalcService/GetTariffCodes",
            ReplyAction = "http://tempuri.org/ITMCalcService/GetTariffCodesResponse")]
        [FaultContract(typeof(string), Action = "http://tempuri.org/ITMCalcService/GetTariffCodesStringFault",
            Name = "string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/")]
        CodeTariff[] GetTariffCodes(InstanceInfo instInfo, string cultureName);

        [OperationContract(Action = "http://tempuri.org/ITMCalcService/GetClientCalculationCount",
            ReplyAction = "http://tempuri.org/ITMCalcService/GetClientCalculationCountResponse")]
        [FaultContract(typeof(string), Action = "http://tempuri.org/ITMCalcService/GetClientCalculationCountStringFault",
            Name = "string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/")]
        CalcCountInfo GetClientCalculationCount(InstanceInfo instInfo);
    }
}
