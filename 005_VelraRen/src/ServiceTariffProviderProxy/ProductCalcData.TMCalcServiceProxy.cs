namespace FenviTo.ServiceTariffProviderProxy {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceInfo", Namespace="http://schemas.datacontract.org/2004/07/PrivaFen")]
    [System.SerializableAttribute()]
    internal partial class InstanceInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version InstanceVersionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductKeyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Version InstanceVersion {
            get {
                return this.InstanceVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.InstanceVersionField, value) != true)) {
                    this.InstanceVersionField = value;
                    this.RaisePropertyChanged("InstanceVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string ProductKey {
            get {
                return this.ProductKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductKeyField, value) != true)) {
                    this.ProductKeyField = value;
                    this.RaisePropertyChanged("ProductKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductManagerState", Namespace="http://schemas.datacontract.org/2004/07/PrivaFen")]
    [System.SerializableAttribute()]
    internal partial class ProductManagerState : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsOkField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsOk {
            get {
                return this.IsOkField;
            }
            set {
                if ((this.IsOkField.Equals(value) != true)) {
                    this.IsOkField = value;
                    this.RaisePropertyChanged("IsOk");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsCalcResultExt", Namespace="http://schemas.datacontract.org/2004/07/PrivaFen")]
    [System.SerializableAttribute()]
    internal partial class ConsCalcResultExt : global::LordaLia.Tariff.TariffProviderContracts.ConsCalcResult, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaximumCalcCountField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int MaximumCalcCount {
            get {
                return this.MaximumCalcCountField;
            }
            set {
                if ((this.MaximumCalcCountField.Equals(value) != true)) {
                    this.MaximumCalcCountField = value;
                    this.RaisePropertyChanged("MaximumCalcCount");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CalcCountInfo", Namespace="http://schemas.datacontract.org/2004/07/PrivaFen")]
    [System.SerializableAttribute()]
    internal partial class CalcCountInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CurrentCalcCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsOkField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaximumCalcCountField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int CurrentCalcCount {
            get {
                return this.CurrentCalcCountField;
            }
            set {
                if ((this.CurrentCalcCountField.Equals(value) != true)) {
                    this.CurrentCalcCountField = value;
                    this.RaisePropertyChanged("CurrentCalcCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsOk {
            get {
                return this.IsOkField;
            }
            set {
                if ((this.IsOkField.Equals(value) != true)) {
                    this.IsOkField = value;
                    this.RaisePropertyChanged("IsOk");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int MaximumCalcCount {
            get {
                return this.MaximumCalcCountField;
            }
            set {
                if ((this.MaximumCalcCountField.Equals(value) != true)) {
                    this.MaximumCalcCountField = value;
                    this.RaisePropertyChanged("MaximumCalcCount");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal partial class TMCalcServiceClient : System.ServiceModel.ClientBase<ITMCalcService>, ITMCalcService {
        
        public TMCalcServiceClient() {
        }
        
        public TMCalcServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TMCalcServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TMCalcServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TMCalcServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ProductManagerState GetProductManagerState(InstanceInfo instInfo) {
            return base.Channel.GetProductManagerState(instInfo);
        }
        
        public global::LordaLia.Tariff.TariffProviderContracts.RouteCalcResult CalculateRoute(System.DateTime onDate, global::LordaLia.Tariff.TariffProviderContracts.RouteHeader routeHeader, InstanceInfo instInfo, string cultureName) {
            return base.Channel.CalculateRoute(onDate, routeHeader, instInfo, cultureName);
        }
        
        public global::LordaLia.Tariff.TariffProviderContracts.RouteConsCalcResult CalculateRouteCons(System.DateTime onDate, global::LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons routeHeader, InstanceInfo instInfo, string cultureName) {
            return base.Channel.CalculateRouteCons(onDate, routeHeader, instInfo, cultureName);
        }

        public ConsCalcResultExt CalculateCons(System.DateTime onDate, global::LordaLia.Tariff.TariffProviderContracts.Consignment cons, global::LordaLia.Tariff.TariffProviderContracts.CurrencyRate[] userRates, InstanceInfo instInfo, string cultureName) {
            return base.Channel.CalculateCons(onDate, cons, userRates, instInfo, cultureName);
        }
        
        public ConsCalcResultExt CalculateConsWithRoute(System.DateTime onDate, global::LordaLia.Tariff.TariffProviderContracts.Consignment cons, global::LordaLia.Tariff.TariffProviderContracts.RouteCons route, global::LordaLia.Tariff.TariffProviderContracts.CurrencyRate[] userRates, InstanceInfo instInfo, string cultureName) {
            return base.Channel.CalculateConsWithRoute(onDate, cons, route, userRates, instInfo, cultureName);
        }
        
        public global::LordaLia.Tariff.TariffProviderContracts.CodeTariff[] GetTariffCodes(InstanceInfo instInfo, string cultureName) {
            return base.Channel.GetTariffCodes(instInfo, cultureName);
        }
        
        public CalcCountInfo GetClientCalculationCount(InstanceInfo instInfo) {
            return base.Channel.GetClientCalculationCount(instInfo);
        }
    }
}
