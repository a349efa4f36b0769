#pragma warning disable 1591

namespace TMCalcExtended.ServiceTariffProviderProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceTariffProviderProxy.ITMCalcService")]
    internal interface ITMCalcService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMCalcService/GetProductManagerState", ReplyAction="http://tempuri.org/ITMCalcService/GetProductManagerStateResponse")]
        TMCalcExtended.ServiceTariffProviderProxy.ProductManagerState GetProductManagerState(TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMCalcService/CalculateRoute", ReplyAction="http://tempuri.org/ITMCalcService/CalculateRouteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/ITMCalcService/CalculateRouteStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons))]
        LordaLia.Tariff.TariffProviderContracts.RouteCalcResult CalculateRoute(System.DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteHeader routeHeader, TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMCalcService/CalculateRouteCons", ReplyAction="http://tempuri.org/ITMCalcService/CalculateRouteConsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/ITMCalcService/CalculateRouteConsStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons))]
        LordaLia.Tariff.TariffProviderContracts.RouteConsCalcResult CalculateRouteCons(System.DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons routeHeader, TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMCalcService/CalculateCons", ReplyAction="http://tempuri.org/ITMCalcService/CalculateConsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/ITMCalcService/CalculateConsStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        TMCalcExtended.ServiceTariffProviderProxy.ConsCalcResultExt CalculateCons(System.DateTime onDate, LordaLia.Tariff.TariffProviderContracts.Consignment cons, LordaLia.Tariff.TariffProviderContracts.CurrencyRate[] userRates, TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMCalcService/CalculateConsWithRoute", ReplyAction="http://tempuri.org/ITMCalcService/CalculateConsWithRouteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/ITMCalcService/CalculateConsWithRouteStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons))]
        TMCalcExtended.ServiceTariffProviderProxy.ConsCalcResultExt CalculateConsWithRoute(System.DateTime onDate, LordaLia.Tariff.TariffProviderContracts.Consignment cons, LordaLia.Tariff.TariffProviderContracts.RouteCons route, LordaLia.Tariff.TariffProviderContracts.CurrencyRate[] userRates, TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMCalcService/GetTariffCodes", ReplyAction="http://tempuri.org/ITMCalcService/GetTariffCodesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/ITMCalcService/GetTariffCodesStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        LordaLia.Tariff.TariffProviderContracts.CodeTariff[] GetTariffCodes(TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMCalcService/GetClientCalculationCount", ReplyAction="http://tempuri.org/ITMCalcService/GetClientCalculationCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://tempuri.org/ITMCalcService/GetClientCalculationCountStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        TMCalcExtended.ServiceTariffProviderProxy.CalcCountInfo GetClientCalculationCount(TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo);
    }
}

#pragma warning restore 1591
