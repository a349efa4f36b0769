namespace TMCalcExtended.ServiceTariffProviderProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceInfo", Namespace="http://schemas.datacontract.org/2004/07/PrivaFen")]
    internal class InstanceInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductManagerState", Namespace="http://schemas.datacontract.org/2004/07/PrivaFen")]
    internal class ProductManagerState : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsCalcResultExt", Namespace="http://schemas.datacontract.org/2004/07/PrivaFen")]
    internal class ConsCalcResultExt : LordaLia.Tariff.TariffProviderContracts.ConsCalcResult, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CalcCountInfo", Namespace="http://schemas.datacontract.org/2004/07/PrivaFen")]
    internal class CalcCountInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class TMCalcServiceClient : System.ServiceModel.ClientBase<ITMCalcService>, ITMCalcService {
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
        
        public LordaLia.Tariff.TariffProviderContracts.RouteCalcResult CalculateRoute(System.DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteHeader routeHeader, TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName) {
            return base.Channel.CalculateRoute(onDate, routeHeader, instInfo, cultureName);
        }
        
        public LordaLia.Tariff.TariffProviderContracts.RouteConsCalcResult CalculateRouteCons(System.DateTime onDate, LordaLia.Tariff.TariffProviderContracts.RouteHeaderCons routeHeader, TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName) {
            return base.Channel.CalculateRouteCons(onDate, routeHeader, instInfo, cultureName);
        }
        
        public ConsCalcResultExt CalculateCons(System.DateTime onDate, LordaLia.Tariff.TariffProviderContracts.Consignment cons, LordaLia.Tariff.TariffProviderContracts.CurrencyRate[] userRates, TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName) {
            return base.Channel.CalculateCons(onDate, cons, userRates, instInfo, cultureName);
        }
        
        public ConsCalcResultExt CalculateConsWithRoute(System.DateTime onDate, LordaLia.Tariff.TariffProviderContracts.Consignment cons, LordaLia.Tariff.TariffProviderContracts.RouteCons route, LordaLia.Tariff.TariffProviderContracts.CurrencyRate[] userRates, TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName) {
            return base.Channel.CalculateConsWithRoute(onDate, cons, route, userRates, instInfo, cultureName);
        }
        
        public LordaLia.Tariff.TariffProviderContracts.CodeTariff[] GetTariffCodes(TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo, string cultureName) {
            return base.Channel.GetTariffCodes(instInfo, cultureName);
        }
        
        public TMCalcExtended.ServiceTariffProviderProxy.CalcCountInfo GetClientCalculationCount(TMCalcExtended.ServiceTariffProviderProxy.InstanceInfo instInfo) {
            return base.Channel.GetClientCalculationCount(instInfo);
        }
    }
}
namespace TMCalcExtended.LightObj {
    
    
    /// <summary>
    /// Сквозной маршрут консигнации
    /// </summary>
    internal class RouteConsLight {
        
        /// <summary>
        /// Шапка маршрута
        /// </summary>
        private RouteHeaderConsLight _header;
        
        /// <summary>
        /// Маршрут подачи
        /// </summary>
        private RouteLight _routeSupply;
        
        /// <summary>
        /// Маршрута в направлении
        /// </summary>
        private RouteLight _routeTo;
        
        /// <summary>
        /// Маршрут на возврат
        /// </summary>
        private RouteLight _routeBack;
        
        /// <summary>
        /// Признак назначенного пользователем маршрута
        /// </summary>
        private bool _isCustomRoute;
        
        /// <summary>
        /// Комментарий к маршруту
        /// </summary>
        private string _comments;
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public RouteConsLight() {
        }
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public RouteConsLight(RouteHeaderConsLight header) {
            _header = new RouteHeaderConsLight(header);
        }
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public RouteConsLight(RouteLight route) {
            _header = new RouteHeaderConsLight(route.Header);
            _routeTo = route;
        }
        
        /// <summary>
        /// Шапка маршрута
        /// </summary>
        public RouteHeaderConsLight Header {
            get {
                return _header;
            }
            set {
                _header = value;
            }
        }
        
        /// <summary>
        /// Признак назначенного пользователем маршрута
        /// </summary>
        public bool IsCustomRoute {
            get {
                return _isCustomRoute;
            }
            set {
                _isCustomRoute = value;
            }
        }
        
        /// <summary>
        /// Комментарий к маршруту
        /// </summary>
        public string Comments {
            get {
                return _comments;
            }
            set {
                _comments = value;
            }
        }
        
        /// <summary>
        /// Маршрут подачи
        /// </summary>
        public RouteLight RouteSupply {
            get {
                return _routeSupply;
            }
            set {
                _routeSupply = value;
            }
        }
        
        /// <summary>
        /// Маршруты в направлении
        /// </summary>
        public RouteLight RouteTo {
            get {
                return _routeTo;
            }
            set {
                _routeTo = value;
            }
        }
        
        /// <summary>
        /// Маршрут на возврат
        /// </summary>
        public RouteLight RouteBack {
            get {
                return _routeBack;
            }
            set {
                _routeBack = value;
            }
        }
        
        /// <summary>
        /// Признак рассчитанного маршрута
        /// </summary>
        public bool IsCalculated() {
            return ((_routeSupply == null) || _routeSupply.IsCalculated()) 
                        & ((_routeTo != null) && _routeTo.IsCalculated()) 
                        & ((_routeBack == null) || _routeBack.IsCalculated());
        }
        
        /// <summary>
        /// Длина маршрута
        /// </summary>
        public int GetLength() {
            int retVal = 0;
            if (IsCalculated()) {
                retVal = ((_routeSupply == null) ? 0 : _routeSupply.RouteLength) 
                            + ((_routeTo == null) ? 0 : _routeTo.RouteLength) 
                            + ((_routeBack == null) ? 0 : _routeBack.RouteLength);
            }
            return retVal;
        }
        
        /// <summary>
        /// Тарифная длина маршрута
        /// </summary>
        public int GetTariffLength() {
            int retVal = 0;
            if (IsCalculated()) {
                retVal = ((_routeSupply == null) ? 0 : _routeSupply.RouteTariffLength) 
                            + ((_routeTo == null) ? 0 : _routeTo.RouteTariffLength) 
                            + ((_routeBack == null) ? 0 : _routeBack.RouteTariffLength);
            }
            return retVal;
        }
        
        /// <summary>
        /// Получить маршрут из маршрутов подачи, в направлении и на возврат
        /// (если маршрут рассчитан)
        /// </summary>
        public RouteLight GetEntireRoute() {
            RouteLight retVal = null;
            if (IsCalculated()) {
                if ((_routeSupply != null)) {
                    retVal = new RouteLight(_routeSupply.Header);
                    retVal.RouteLength = _routeSupply.RouteLength;
                    retVal.RouteTariffLength = _routeSupply.RouteTariffLength;
                    retVal.RouteTrace.AddRange(_routeSupply.RouteTrace);
                    retVal.RwAdminsSegments.AddRange(_routeSupply.RwAdminsSegments);
                }
                if ((_routeTo != null)) {
                    if ((retVal == null)) {
                        retVal = new RouteLight(_routeTo.Header);
                        retVal.RouteTrace.AddRange(_routeTo.RouteTrace);
                    }
                    else {
                        retVal.Header.CountryTarget = _routeTo.Header.CountryTarget;
                        retVal.Header.IsTaMemberTarget = _routeTo.Header.IsTaMemberTarget;
                        retVal.Header.StationTo = _routeTo.Header.StationTo;
                        retVal.Header.TypeFormation = _routeTo.Header.TypeFormation;
                        retVal.Header.ViaStations.AddRange(_routeTo.Header.ViaStations);
                        RouteTraceLight.Combine(retVal.RouteTrace, _routeTo.RouteTrace);
                    }
                    retVal.RouteLength = (retVal.RouteLength + _routeTo.RouteLength);
                    retVal.RouteTariffLength = (retVal.RouteTariffLength + _routeTo.RouteTariffLength);
                    retVal.RwAdminsSegments.AddRange(_routeTo.RwAdminsSegments);
                }
                if ((_routeBack != null)) {
                    if ((retVal == null)) {
                        retVal = new RouteLight(_routeBack.Header);
                        retVal.RouteTrace.AddRange(_routeBack.RouteTrace);
                    }
                    else {
                        retVal.Header.CountryTarget = _routeBack.Header.CountryTarget;
                        retVal.Header.IsTaMemberTarget = _routeBack.Header.IsTaMemberTarget;
                        retVal.Header.StationTo = _routeBack.Header.StationTo;
                        RouteTraceLight.Combine(retVal.RouteTrace, _routeBack.RouteTrace);
                    }
                    retVal.RouteLength = (retVal.RouteLength + _routeBack.RouteLength);
                    retVal.RouteTariffLength = (retVal.RouteTariffLength + _routeBack.RouteTariffLength);
                    retVal.RwAdminsSegments.AddRange(_routeBack.RwAdminsSegments);
                }
            }
            return retVal;
        }
        
        /// <summary>
        /// Получить текстовое представление
        /// </summary>
        public override string ToString() {
            if ((_header == null)) {
                return string.Empty;
            }
            return _header.ToString();
        }
    }
}
namespace TMCalcExtended.Licence {
    using System;
    using System.Security.Cryptography.X509Certificates;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Security.Principal;

    /// <summary>
    /// Лицензия (сертификаты)
    /// </summary>
    internal class AppLicense {

        /// <summary>
        /// Имя хранилища сертификата центра сертификации, которым подписан сертификат клиента
        /// </summary>
        private const StoreName AuthorityCertificateStoreName = StoreName.Root;

        /// <summary>
        /// Субъект центра сертификации, которым подписан сертификат клиента
        /// </summary>
        private const string AuthorityCerSubjectDef = "CN=GO Certification Authority, OU=Certification, O=Example Org, L=Kyiv, S=Kyiv, C=UA";

        /// <summary>
        /// Имя хранилища сертификата клиента
        /// </summary>
        private const string ClientCertificateStoreName = "TMmap_Desktop Instance Certificate Storage";

        /// <summary>
        /// Месторасположение сертификата клиента
        /// </summary>
        private const StoreLocation ClientCertificateStoreLocation = StoreLocation.LocalMachine;

        private const string CertificateImporterName = "CerImporter.exe";
        
        /// <summary>
        /// Возникает после изменения сертификата клиента
        /// </summary>
        public event EventHandler CertificateChanged;
        
        /// <summary>
        /// Генерация события CertificateChanged
        /// </summary>
        protected void OnCertificateChanged() {
            EventHandler certificateChanged = CertificateChanged;
            if ((certificateChanged != null)) {
                certificateChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Сертификат центра сертификации
        /// </summary>
        private X509Certificate2 _authorityCertificate;
        
        /// <summary>
        /// Сертификат клиента
        /// </summary>
        private X509Certificate2 _clientCertificate;
        
        private object _rootSync = new object();
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public AppLicense() {
            _clientCertificate = GetClientCertificate();
            if ((_clientCertificate != null)) {
                _authorityCertificate = GetAuthorityCertificate(_clientCertificate.IssuerName);
            }
            else {
                _authorityCertificate = GetAuthorityCertificate(AuthorityCerSubjectDef);
            }
        }
        
        /// <summary>
        /// Сертификат центра сертификации
        /// </summary>
        public X509Certificate2 AuthorityCertificate {
            get {
                return _authorityCertificate;
            }
        }
        
        /// <summary>
        /// Сертификат клиента
        /// </summary>
        public X509Certificate2 ClientCertificate {
            get {
                return _clientCertificate;
            }
            private set {
                if ((_clientCertificate != value)) {
                    _clientCertificate = value;
                    if ((_clientCertificate != null)) {
                        _authorityCertificate = GetAuthorityCertificate(_clientCertificate.IssuerName);
                    }
                    OnCertificateChanged();
                }
            }
        }
        
        /// <summary>
        /// Получить сертификат центра сертификации
        /// </summary>
        private X509Certificate2 GetAuthorityCertificate(X500DistinguishedName isuerName) {
            X509Certificate2 retVal = null;
            X509Store store = null;
            try {
                store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadOnly);
                if ((store.Certificates.Count > 0)) {
                    retVal = store.Certificates.Find(X509FindType.FindByIssuerDistinguishedName, isuerName.Name, true)[0];
                }
            }
            catch (Exception ) {
            }
            finally {
                if ((store != null)) {
                    store.Close();
                }
            }
            return retVal;
        }
        
        private X509Certificate2 GetAuthorityCertificate(string subject) {
            X509Certificate2 retVal = null;
            X509Store store = null;
            try {
                store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadOnly);
                if ((store.Certificates.Count > 0)) {
                    retVal = store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, subject, true)[0];
                }
            }
            catch (Exception ) {
            }
            finally {
                if ((store != null)) {
                    store.Close();
                }
            }
            return retVal;
        }
        
        /// <summary>
        /// Получить сертификат клиента
        /// </summary>
        private X509Certificate2 GetClientCertificate() {
            X509Certificate2 retVal = null;
            bool isAdmin = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            X509Store store = null;
            try {
                store = new X509Store(ClientCertificateStoreName, Licence.AppLicense.ClientCertificateStoreLocation);
                if (isAdmin) {
                    store.Open(OpenFlags.ReadWrite);
                }
                else {
                    store.Open(OpenFlags.ReadOnly);
                }
                if ((store.Certificates.Count > 0)) {
                    retVal = store.Certificates[0];
                }
            }
            catch (Exception ) {
            }
            finally {
                if ((store != null)) {
                    store.Close();
                }
            }
            return retVal;
        }
        
        public int InstallClientCertificate(string pathName, string pwd) {
            int retVal = -1;
            if (!string.IsNullOrWhiteSpace(pathName) && pwd != null) {
                try {
                    string parameters = string.Format("-f=\"{0}\" -w=\"{1}\" -n=\"{2}\" -c", pathName, pwd, ClientCertificateStoreName);
                    Process process = Process.Start(CertificateImporterName, parameters);
                    process.WaitForExit();
                    retVal = process.ExitCode;
                    if (retVal == 0) {
                        ClientCertificate = GetClientCertificate();
                    }
                }
                catch (Win32Exception exception) {
                    retVal = (exception.NativeErrorCode == /*ERROR_CANCELLED*/ 1223) ? 1 : -5;
                }
                catch {
                    retVal = -5;
                }
            }
            return retVal;
        }
    }
}
namespace TMCalcExtended.Result {
    
    /// <summary>
    /// Результат выполнения вызова TM_EXECUTE
    /// </summary>
    internal class ExecuteResult {
        
        /// <summary>
        /// Признак отсутствия ошибки
        /// </summary>
        public bool IsOk {
            get;
            set;
        }
        
        /// <summary>
        /// Результат выполнения вызова TM_EXECUTE в виде строки, описывающей ошибку, или результат
        /// </summary>
        public string Result {
            get;
            set;
        }
    }
}
namespace TMCalcExtended {
    
    
    /// <summary>
    /// Тип контейнера
    /// </summary>
    [System.FlagsAttribute()]
    enum BoxTypeEnum {
        
        /// <summary>
        /// Неопределен
        /// </summary>
        Unknown = 0,
        
        /// <summary>
        /// Вагон
        /// </summary>
        Universal = 1,
        
        /// <summary>
        /// Вагон-цистерна
        /// </summary>
        Tank = 2,
        
        /// <summary>
        /// Вагон рефрижератор
        /// </summary>
        Refrigerator = 4,
        
        /// <summary>
        /// Транспортер
        /// </summary>
        Transporter = 8,
        
        /// <summary>
        /// Вагон-хоппер
        /// </summary>
        Hopper = 16,
        
        /// <summary>
        /// Платформа
        /// </summary>
        Platform = 32,
        
        /// <summary>
        /// Контейнер малый
        /// </summary>
        ContainerSmall = 256,
        
        /// <summary>
        /// Контейнер средний
        /// </summary>
        ContainerMiddle = 512,
        
        /// <summary>
        /// Контейнер большой
        /// </summary>
        ContainerLarge = 1024,
        
        /// <summary>
        /// Вагон без контейнеров
        /// </summary>
        Wagon = 4096,
        
        /// <summary>
        /// Контейнер на платформе
        /// </summary>
        Container = 8192,
        
        /// <summary>
        /// Локомотив
        /// </summary>
        Locomotive = 16384,
        
        ContainerMiddleSmall = 768,
    }

    /// <summary>
    /// Класс груза
    /// </summary>
    [System.FlagsAttribute()]
    enum CargoClassEnum {
        
        /// <summary>
        /// Общий
        /// </summary>
        Empty = 0,
        
        /// <summary>
        /// Навалочный
        /// </summary>
        BulkCargo = 1,
        
        /// <summary>
        /// С-коропортящийся
        /// </summary>
        PerishableCargo = 2,
        
        /// <summary>
        /// Негабаритный
        /// </summary>
        OversizedCargo = 4,
        
        /// <summary>
        /// О-пасный
        /// </summary>
        DangerousCargo = 8,
        
        /// <summary>
        /// Предварительно охлаждаемый
        /// </summary>
        PreсoolingCargo = 16,
    }

    /// <summary>
    /// Тип коэф.
    /// </summary>
    enum CoeffTypeEnum {
        
        /// <summary>
        /// Пусто
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Модификатор
        /// </summary>
        TariffModify = 384,
        
        /// <summary>
        /// НДС
        /// </summary>
        TariffVat = 640,
        
        /// <summary>
        /// Первичная ставка
        /// </summary>
        Primary = 896,
        
        /// <summary>
        /// Вторичная (расчетная ставка)
        /// </summary>
        Secondary = 1152,
        
        /// <summary>
        /// Сумма по ставкам
        /// </summary>
        OverSumm = 1408,
        
        Never = 65408,
    }

    enum CurrencyRateSourceEnum {
        
        /// <summary>
        /// Пользователя
        /// </summary>
        User = 0,
        
        /// <summary>
        /// Национальный банк страны
        /// </summary>
        Bank = 1,
        
        /// <summary>
        /// Тариф
        /// </summary>
        Tariff = 2,
    }

    /// <summary>
    /// Базовый тип отправки
    /// </summary>
    [System.FlagsAttribute()]
    enum DispatchBaseTypeEnum {
        
        /// <summary>
        /// Не задан
        /// </summary>
        Empty = 0,
        
        /// <summary>
        /// Повагонная отправка
        /// </summary>
        Wagonload = 1,
        
        /// <summary>
        /// Контейнерная отправка
        /// </summary>
        Containerload = 2,
    }

    enum DispatchComeBackEnum {
        
        /// <summary>
        /// Без возврата
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Все вагоны на возврат
        /// </summary>
        All = 1,
        
        /// <summary>
        /// Кроме обще-парка
        /// </summary>
        ExceptCommon = 2,
    }

    [System.FlagsAttribute()]
    enum DispatchLocomotiveEnum {
        
        /// <summary>
        /// Пустой
        /// </summary>
        Empty = 0,
        
        /// <summary>
        /// По умолчанию
        /// </summary>
        Default = 1,
        
        /// <summary>
        /// Собственный тепловоз
        /// </summary>
        OwnDiesel = 2,
        
        /// <summary>
        /// Собственный электровоз
        /// </summary>
        OwnElectric = 4,
        
        /// <summary>
        /// Локомотив жд
        /// </summary>
        RwLocomotive = 8,
        
        /// <summary>
        /// Тепловоз жд
        /// </summary>
        RwDiesel = 16,
        
        /// <summary>
        /// Электровоз жд
        /// </summary>
        RwElectric = 32,
    }

    enum DispatchSpeedEnum {
        
        /// <summary>
        /// Грузовая
        /// </summary>
        Freight = 1,
        
        /// <summary>
        /// Большая
        /// </summary>
        High = 2,
        
        /// <summary>
        /// П-ассажирская
        /// </summary>
        Passenger = 4,
    }

    /// <summary>
    /// Категория диспач.контракта
    /// </summary>
    enum DispathCategoryContractsEnum {
        
        /// <summary>
        /// Ничего
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Одиночный контракт на поставку вагонов (=2)
        /// </summary>
        WagonSingle = 2,
        
        /// <summary>
        /// Контракт на маршрут (=3)
        /// </summary>
        Route = 3,
        
        /// <summary>
        /// Контракт на поставку контейнеров (=4)
        /// </summary>
        ContainerFull = 4,
        
        /// <summary>
        /// Контракт на поставку пустых контейнеров (=5)
        /// </summary>
        ContainerEmpty = 5,
        
        /// <summary>
        /// Групповая заявка на поставку вагонов (=6)
        /// </summary>
        WagonGroupe = 6,
        
        /// <summary>
        /// Групповая заявка на поставку контейнеров (специальные перевозки) (=7)
        /// </summary>
        ContainerGroupeSpecial = 7,
        
        /// <summary>
        /// Комплект контейнеров (=8)
        /// </summary>
        ContainerSet = 8,
        
        /// <summary>
        /// Контракт контейнерных владельцев (=9)
        /// </summary>
        ContainerOwners = 9,
        
        /// <summary>
        /// (=10)
        /// </summary>
        Adnesive = 10,
        
        /// <summary>
        /// Не используется (=11)
        /// </summary>
        NonUsed = 11,
        
        /// <summary>
        /// Контейнерный маршрут (=14)
        /// </summary>
        ContainerRoute = 14,
        
        /// <summary>
        /// Групповая заявка на поставку контейнеров (=15)
        /// </summary>
        ContainerGroupe = 15,
        
        /// <summary>
        /// Поезд формировочного назначения
        /// </summary>
        TrainFormation = 16,
    }

    /// <summary>
    /// Вид отчета
    /// </summary>
    [System.FlagsAttribute()]
    enum FormViewEnum {
        
        /// <summary>
        /// Не задан
        /// </summary>
        None = 0,
        
        /// <summary>
        /// К-раткая
        /// </summary>
        Short = 1,
        
        /// <summary>
        /// Д-етальная
        /// </summary>
        Full = 2,
        
        /// <summary>
        /// М-аксимальная
        /// </summary>
        All = 3,
    }
    
    /// <summary>
    /// Формировочный план
    /// </summary>
    enum FormationPlanEnum {
        
        /// <summary>
        /// Кратчайшая
        /// </summary>
        Shortest = 0,
        
        /// <summary>
        /// Только для вагонных отправок (исключен контейнерный трафик)
        /// </summary>
        Wagon = 1,
        
        /// <summary>
        /// Контейнерный поезд категории A
        /// </summary>
        LargeContainer = 2,
        
        /// <summary>
        /// Контейнерный поезд категории B
        /// </summary>
        MiddleContainer = 3,
    }

    /// <summary>
    /// Конвертер суммы стоимости
    /// </summary>
    interface ICostConverter {
        
        /// <summary>
        /// Код валюты
        /// </summary>
        int DefaultCurrencyId {
            get;
        }
        
        /// <summary>
        /// Конвертировать сумму
        /// </summary>
        /// <param name="cost">Значение суммы (приводится к заданной валюте)</param>
        /// <param name="toCurrencyId">Код необходимой валюты</param>
        void Convert(CostValue cost, int toCurrencyId);

        /// <summary>
        /// Конвертировать сумму
        /// </summary>
        /// <param name="cost">Значение суммы</param>
        /// <param name="toCurrencyId">Код необходимой валюты</param>
        /// <returns>Скорректированное значение суммы</returns>
        CostValue ConvertTo(CostValue cost, int toCurrencyId);

        /// <summary>
        /// Добавить к сумме другую сумму
        /// </summary>
        /// <param name="sumCost">Сумма, к которой добавляется слагаемое</param>
        /// <param name="addValue">Значение слагаемого</param>
        void AddConvert(CostValue sumCost, CostValue addValue);

    }

    /// <summary>
    /// Операция над двумя операндами
    /// </summary>
    enum MathOperationEnum {
        
        /// <summary>
        /// Null
        /// </summary>
        None = 0,
        
        /// <summary>
        /// A + B
        /// </summary>
        Add = 1,
        
        /// <summary>
        /// A - B
        /// </summary>
        Sub = 2,
        
        /// <summary>
        /// A * B
        /// </summary>
        Mul = 3,
        
        /// <summary>
        /// A / B
        /// </summary>
        Div = 4,
        
        /// <summary>
        /// A Up B (Округление вверх)
        /// </summary>
        Up = 5,
        
        /// <summary>
        /// A Down B (Округление вниз)
        /// </summary>
        Down = 6,
    }

    /// <summary>
    /// Единица измерения
    /// </summary>
    enum MeasureUnitEnum {
        
        /// <summary>
        /// null
        /// </summary>
        NONE = 0,
        
        /// <summary>
        /// Т-онна
        /// </summary>
        T = 1,
        
        /// <summary>
        /// Л-итр
        /// </summary>
        L = 2,
        
        /// <summary>
        /// К-илометры
        /// </summary>
        KM = 3,
        
        /// <summary>
        /// В-агон
        /// </summary>
        WG = 4,
        
        /// <summary>
        /// К-онтейнер
        /// </summary>
        CNT = 5,
        
        /// <summary>
        /// О-сь
        /// </summary>
        AX = 6,
        
        /// <summary>
        /// С-утки
        /// </summary>
        DAY = 7,
        
        /// <summary>
        /// Б-рутто
        /// </summary>
        BR = 8,
        
        /// <summary>
        /// Ф-ракция
        /// </summary>
        FRC = 9,
        
        /// <summary>
        /// П-роцент
        /// </summary>
        PR = 10,
        
        /// <summary>
        /// Д-окумент
        /// </summary>
        DOC = 11,
        
        /// <summary>
        /// О-тправка
        /// </summary>
        OTPR = 12,
        
        /// <summary>
        /// С-екция
        /// </summary>
        SECT = 13,
        
        /// <summary>
        /// Ч-асов
        /// </summary>
        HOUR = 14,
    }

    /// <summary>
    /// Нормативный документ, регулирующий стоимость (условие действия ставки)
    /// </summary>
    enum NormDocEnum {
        
        MTT_TP = 3,
        
        ETT_TP = 4,
        
        PR_10_01 = 5,
        
        TP = 6,
        
        MTT = 7,
        
        MTT_VES = 8,
        
        PR_10_01_ONE = 8,
        
        PR_10_01_DOUBLE = 9,
        
        MTT_RU = 10,
        
        MTT_LAT = 11,
        SUR = 15,
        FORMULA_DOUBLE = 19,
        FIND_TABLE = 20,
        BASE_NOT_FOUND = 99,
    }

    [System.FlagsAttribute()]
    enum NotificationCategoryEnum {
        
        Empty = 0,
        Info = 1,
        Warning = 2,
        Demo = 4,
        Critical = 256,
        Fatal = 512,
        Unknown = 65280,
    }

    [System.FlagsAttribute()]
    enum OversizedEnum {
        
        /// <summary>
        /// Нет особенностей
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Превышение габарита погрузки снизу
        /// </summary>
        Bottom = 1,
        
        /// <summary>
        /// Превышение габарита погрузки с боку
        /// </summary>
        Side = 2,
        
        /// <summary>
        /// Превышение габарита погрузки сверху
        /// </summary>
        Top = 4,
        
        /// <summary>
        /// Сверхнегабаритный
        /// </summary>
        Extra = 8,
    }

    /// <summary>
    /// Тип собственности
    /// </summary>
    enum OwnershipTypeEnum {
        
        /// <summary>
        /// Общего парка
        /// </summary>
        Common = 0,
        
        /// <summary>
        /// Собственный
        /// </summary>
        Owner = 1,
        
        /// <summary>
        /// Арендованный
        /// </summary>
        Rent = 2,
    }

    /// <summary>
    /// Тип поста
    /// </summary>
    enum PostsTypeEnum {
        
        /// <summary>
        /// Автоматический выбор
        /// </summary>
        Auto = 0,
        
        /// <summary>
        /// Внутренний
        /// </summary>
        PostInternal = 1,
        
        /// <summary>
        /// ТаТа
        /// </summary>
        PostTaTa = 2,
        
        /// <summary>
        /// 3Та
        /// </summary>
        Post3Ta = 4,
        
        /// <summary>
        /// 33
        /// </summary>
        Post33 = 8,
    }

    /// <summary>
    /// Назначение вагона, которое требуется
    /// или его состояние влияющее на возможность расчета стоимости
    /// </summary>
    [System.FlagsAttribute()]
    enum PurposeWagonUsingEnum {
        
        /// <summary>
        /// Обычное использование
        /// </summary>
        Empty = 0,
        
        /// <summary>
        /// Для перевозки груза
        /// </summary>
        WithCargo = 1,
        
        /// <summary>
        /// Для перевозки контейнеров
        /// </summary>
        WithContainers = 2,
        
        /// <summary>
        /// Вагон должен быть с кузовом
        /// </summary>
        WithFrame = 4,
        
        /// <summary>
        /// Вагон является буферным (использование с локомотивом)
        /// </summary>
        BuffersWagon = 8,
        
        /// <summary>
        /// С сопровождением
        /// </summary>
        WithExcorts = 32,
        
        /// <summary>
        /// Для перевозки служебного персонала
        /// </summary>
        WithStaff = 64,
        
        /// <summary>
        /// Под погрузку
        /// </summary>
        ForLoading = 256,
        
        /// <summary>
        /// После выгрузки
        /// </summary>
        FromUnloading = 512,
        
        /// <summary>
        /// Для ремонта
        /// </summary>
        ForRepaire = 1024,
        
        /// <summary>
        /// Из ремонта
        /// </summary>
        FromRepaire = 2048,
        
        /// <summary>
        /// Для утилизации (металлолом)
        /// </summary>
        ForScrapMetal = 4096,
        
        /// <summary>
        /// Новый вагон 
        /// </summary>
        NewWagon = 8192,
        
        /// <summary>
        /// С перемещением
        /// </summary>
        Dragging = 16384,
        
        /// <summary>
        /// Без перемещения
        /// </summary>
        NonDragging = 32768,
    }

    /// <summary>
    /// Цели расчета (задействование режимов расчета)
    /// </summary>
    [System.FlagsAttribute()]
    enum ReasonCalculationEnum {
        
        /// <summary>
        /// Расчет в направлении
        /// </summary>
        DirectRoute = 1,
        
        /// <summary>
        /// Расчет на возврат
        /// </summary>
        BackRoute = 2,
        
        /// <summary>
        /// Расчет подачи вагонов
        /// </summary>
        WagonsSupply = 4,
        
        /// <summary>
        /// Полный расчет
        /// </summary>
        All = 7,
    }
    
    /// <summary>
    /// Результат проведения расчета
    /// </summary>
    enum ResultCalculationEnum {
        
        /// <summary>
        /// Расчет проведен успешно
        /// </summary>
        Ok = 0,
        
        /// <summary>
        /// Входные параметры не прошли проверку
        /// </summary>
        ErrorValidate = 1,
        
        /// <summary>
        /// Неопределенная ошибка при расчете
        /// </summary>
        ErrorFault = 2,
        
        /// <summary>
        /// Ошибка в задании входных параметров
        /// </summary>
        ErrorInParameters = 3,
        
        /// <summary>
        /// Ошибка - не найдены необходимые данные для расчета
        /// </summary>
        ErrorRequiredDataNotFound = 4,
        
        /// <summary>
        /// Ошибка - внутреннее исключение
        /// </summary>
        ErrorInnerException = 5,
        
        /// <summary>
        /// Ошибка - не поддерживается
        /// </summary>
        ErrorNotSupported = 6,
        
        /// <summary>
        /// Ошибка взаимодействия
        /// </summary>
        ErrorCommunication = 7,
        
        /// <summary>
        /// Ошибка - пустой результат
        /// </summary>
        ErrorResultIsNull = 8,
    }

    /// <summary>
    /// Возможные направления расчета стоимости маршрута
    /// </summary>
    enum RouteDirectionEnum {
        
        /// <summary>
        /// В направлении и на возврат одновременно
        /// </summary>
        Full = 0,
        
        /// <summary>
        /// Под погрузку
        /// </summary>
        Supply = 1,
        
        /// <summary>
        /// В направлении
        /// </summary>
        To = 2,
        
        /// <summary>
        /// На возврат
        /// </summary>
        Back = 3,
    }

    /// <summary>
    /// Возможные замены рода подвижного состава
    /// </summary>
    [System.FlagsAttribute()]
    enum RsReplacesEnum {
        
        None = 0,
        
        RefInsteadCoveredRequest = 1,
        
        RefInsteadCoveredPlan = 2,
        
        RefInsteadThermos = 4,
        
        ThermosInsteadCoveredPlan = 8,
        
        SpecialInsteadCoveredPlan = 16,
    }
    
    /// <summary>
    /// Перечисление применения специальных ставок для маршрута из запроса расчета (например, нумерованный маршрут)
    /// </summary>
    enum SpecialRateEnum {
        
        /// <summary>
        /// Не специальная сквозная ставка
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Безмодификаторная (спец. скв. ставка)
        /// </summary>
        WithoutModify = 6,
        
        /// <summary>
        /// Безмодификаторная (первичная прейс. ставка)
        /// </summary>
        WithoutModifyPrimary = 7,
    }

    /// <summary>
    /// Категория перевозки
    /// </summary>
    enum TransportationKindEnum {
        
        /// <summary>
        /// Автоматически
        /// </summary>
        Auto = 0,
        
        /// <summary>
        /// Внутренний
        /// </summary>
        Normal = 128,
        
        /// <summary>
        /// Транзит
        /// </summary>
        Transit = 64,
        
        /// <summary>
        /// Экспорт
        /// </summary>
        Exports = 32,
        
        /// <summary>
        /// Импорт
        /// </summary>
        Imports = 16,
    }

    /// <summary>
    /// Признак использования вагона с локом или самостоятельно
    /// </summary>
    enum WagonUsedAs {
        
        Default = 0,
        
        BuffersWagon = 1,
        
        FrameWagon = 2,
    }

    /// <summary>
    /// Причины разделения контейнерной группы вагонов
    /// </summary>
    [System.FlagsAttribute()]
    enum WagonsSetReasonEnum {
        
        /// <summary>
        /// Основная группа (=0)
        /// </summary>
        MainGroup = 0,
        
        /// <summary>
        /// Различие в типе вагона (=1)
        /// </summary>
        WagonTypeDiff = 1,
        
        /// <summary>
        /// Различие в собственности вагона (=2)
        /// </summary>
        WagonBelongingDiff = 2,
        
        /// <summary>
        /// Различие в сопровождении (=4)
        /// </summary>
        WagonExcortDiff = 4,
        
        /// <summary>
        /// Различие в типе контейнера (=16)
        /// </summary>
        ContainerTypeDiff = 16,
        
        /// <summary>
        /// Различие в собственности контейнера (=32)
        /// </summary>
        ContainerBelongingDiff = 32,
        
        /// <summary>
        /// Различие в фактическом весе груза (=256)
        /// </summary>
        CargoRealWeightDiff = 256,
        
        /// <summary>
        /// Различие в типе груза (=512)
        /// </summary>
        CargoTypeDiff = 512,
    }
}
namespace TMCalcExtended.Result {
    using System.Runtime.InteropServices;

    [Guid("2ee120e4-b6aa-4a3e-aa55-3c7a67ca6eb8")]
    [ComVisible(true)]
    public interface IComCalcCount {
        string CurrentCalcCount {
            get;
        }
        
        string MaximumCalcCount {
            get;
        }
        
        bool IsOk {
            get;
        }

    }
}
