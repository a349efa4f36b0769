/*
 * Keeps one product's license ticket current with the ticket server. The constructor resolves the
 * license and machine tag and records why the manager is not usable. UpdateTicket, serialized by a
 * lock, fills the client details on the first call and then renews the ticket only when it is near
 * expiry. Each successful renewal stores the ticket's time window and its calculation limit for
 * later checks, and GetBehaviorData exposes the behaviour data held by the same ticket client.
 */
using System;
using System.Linq;
using System.Text;

using LordaLia.TicketServer;
using LordaLia.TicketServer.MapClient;

namespace PrivaFen
{
    internal class ProductTicketManager
    {
        /// <summary>
        /// Used in IsUpdateTicketNeeded as the divisor giving one tenth of the ticket lifetime.
        /// </summary>
        private const bool _UseTicketDefaultWebProxy = true;
        private const int _MaxMinutesBeforeTicketEnd = 10;
        /// <summary>
        /// The ticket module and parameter that carry the maximum calculation count.
        /// </summary>
        private const string _TariffModuleKey = "TARIFF_MODULE";
        private const string _CalcCountParamKey = "CALCCOUNT";

        private readonly TicketServerMapClient _ticketMapClient;
        private readonly AppLicenseProvider _licenseProvider;
        private readonly AppLicense _license;
        /// <summary>
        /// Set true before the first network request, so a failed first request is not refilled;
        /// the next call takes the renewal branch instead.
        /// </summary>
        private bool _ticketInfoFilled;
        private readonly string _productKey;
        private readonly string _realProductKey;
        private readonly object _syncObj = new object();
        /// <summary>
        /// Start and end begin equal and in the past, so the renewal check stays true until a
        /// ticket is received.
        /// </summary>
        private DateTime _ticketStartTime = DateTime.Now;
        private DateTime _ticketEndTime = DateTime.Now;
        private readonly Action<string> _loginAct;
        private readonly bool _isOk;
        private string _initError = string.Empty;
        private readonly string _systemTag;
        /// <summary>
        /// Remains 0 until a ticket supplies the CALCCOUNT parameter, and keeps its last value if a
        /// later ticket lacks it.
        /// </summary>
        private int _maxCalcCount;
        public bool IsOk { get { return _isOk; } }
        public string ProductKey { get { return _realProductKey; } }
        public AppLicense License { get { return _license; } }
        public string InitError { get { return _initError; } private set { _initError = value; } }
        public int MaximumCalcCount { get { return _maxCalcCount; } private set { _maxCalcCount = value; } }


        public ProductTicketManager(string productKey, Action<string> loginAct, string systemTag)
        {
            _systemTag = systemTag;
            _loginAct = loginAct;
            // The case-insensitive "TMCALCEXT" uses the "VELRAREN" license and ticket key while
            // still reporting itself as "TMCALCEXT"; other keys are used as given.
            if (productKey.ToUpperInvariant() == "TMCALCEXT")
            {
                _productKey = "VELRAREN";
                // allUsers is true, so the certificate fallback searches the LocalMachine store.
                _licenseProvider = new AppLicenseProvider(_productKey, true, _loginAct);
                _license = _licenseProvider.AppLic;
                _realProductKey = "TMCALCEXT";
            }
            else
            {
                _realProductKey = productKey;
                _productKey = productKey;
                _licenseProvider = new AppLicenseProvider(_productKey, true, _loginAct);
                _license = _licenseProvider.AppLic;
            }

            // Создаем ticketManager
            _ticketMapClient = new TicketServerMapClient(SupportedTicketTypeEnum.Mapinfo, AppConfig.TicketServerUri, _UseTicketDefaultWebProxy);

            // Usable only with a license and a non-blank machine tag; each missing part adds one
            // line to InitError.
            _isOk = _license != null && !string.IsNullOrWhiteSpace(_systemTag);

            if (_isOk == false)
            {
                StringBuilder sb = new StringBuilder();
                if (_license == null) sb.AppendLine("License missing or corrupted");
                if (string.IsNullOrWhiteSpace(_systemTag)) sb.AppendLine("Machine key error");
                _initError = sb.ToString();
            }
        }

        public void Close()
        {
            _ticketMapClient.Dispose();
        }

        /// <summary>
        /// Returns true when the ticket is valid, after at most one server request; false comes
        /// with errorMsg, including the "change not allowed" case, where updateOk stays false.
        /// </summary>
        public bool UpdateTicket(InstanceInfo instInfo, out string errorMsg)
        {
            bool updateOk = false;
            errorMsg = string.Empty;

            if (_ticketMapClient == null)
            {
                errorMsg = "Ticket client not created: " + instInfo.ProductKey;
                _loginAct(errorMsg);
                return false;
            }

            if (_license == null)
            {
                errorMsg = "Certificate not found for product key: " + instInfo.ProductKey;
                _loginAct(errorMsg);
                return false;
            }

            // The lock serializes filling and renewal, because concurrent service calls share this
            // manager and its time fields.
            lock (_syncObj)
            {
                if (_ticketInfoFilled == false)
                {
                    // The tag sent is the system tag, a ";" and the instance tag; with the empty
                    // instance tag, "ABC" becomes "ABC;".
                    TicketClientFill(_ticketMapClient, _license, _systemTag + ";" + this.GetInstanceTag(instInfo), instInfo.InstanceVersion, _productKey, _realProductKey);
                    _ticketInfoFilled = true;

                    RTicketHeader ticketHeader;
                    if (UpdateTicket(_ticketMapClient, out ticketHeader, out errorMsg) == false)
                    {
                        // The client gets a message split by line breaks, while the log line uses
                        // tabs.
                        errorMsg = "Ticket update error for product: " + instInfo.ProductKey + "\r\nLicense: " + _license.Subject + "\r\nErrorMessage: " + errorMsg;
                        _loginAct("Ticket update error for product: " + instInfo.ProductKey + "\tLicense: " + _license.Subject + "\tErrorMessage: " + errorMsg);
                        return false;
                    }
                    else
                    {
                        _loginAct("Ticket inited " + instInfo.ProductKey + "\t" + ticketHeader.CUSubject);
                        updateOk = true;
                    }
                }
                else if (IsTicketChangeNeeded(instInfo))
                {
                    if (IsTicketChangeAllowed(instInfo))
                    {
                        TicketClientFill(_ticketMapClient, _license, _systemTag + ";" + this.GetInstanceTag(instInfo), instInfo.InstanceVersion, _productKey, _realProductKey);
                        RTicketHeader ticketHeader;
                        if (UpdateTicket(_ticketMapClient, out ticketHeader, out errorMsg) == false)
                        {
                            errorMsg = "Ticket update error for product: " + instInfo.ProductKey + "\r\nErrorMessage: " + errorMsg;
                            _loginAct("Ticket update error for product: " + instInfo.ProductKey + "\tErrorMessage: " + errorMsg);
                            return false;
                        }
                        else
                        {
                            _loginAct("Ticket changed " + instInfo.ProductKey + "\t" + ticketHeader.CUSubject);
                            updateOk = true;
                        }
                    }
                    else
                    {
                        errorMsg = "Ticket change not allowed";
                        _loginAct(errorMsg);
                    }
                }
                else if (this.IsUpdateTicketNeeded(_ticketStartTime, _ticketEndTime))
                {
                    RTicketHeader ticketHeader;
                    if (UpdateTicket(_ticketMapClient, out ticketHeader, out errorMsg) == false)
                    {
                        errorMsg = "Ticket update error for product: " + instInfo.ProductKey + "\r\nErrorMessage: " + errorMsg;
                        _loginAct("Ticket update error for product: " + instInfo.ProductKey + "\tErrorMessage: " + errorMsg);
                        return false;
                    }
                    else
                    {
                        _loginAct("Ticket updated: " + instInfo.ProductKey + "\tLicense: " + ticketHeader.CUSubject);
                        updateOk = true;
                    }
                }
                else
                {
                    updateOk = true;
                }
            } //lock

            return updateOk;
        }

        public BehaviorData GetBehaviorData(string productKey)
        {
            if (_ticketMapClient != null)
                return _ticketMapClient.TicketDataBehavior;

            return null;
        }

        /// <summary>
        /// Asks the server for a ticket; on success it stores the time window and parses CALCCOUNT
        /// from the TARIFF_MODULE module, otherwise it returns the ticket's error text.
        /// </summary>
        private bool UpdateTicket(TicketServerMapClient ticketClient, out RTicketHeader ticketHeader, out string errorMsg)
        {
            bool isOk = false;

            RTicket ticket = ticketClient.GetTicket();

            ticketHeader = null;
            errorMsg = string.Empty;

            if (ticket.IsOK)
            {
                ticketHeader = ticket.Header;
                // Stored here so the next IsUpdateTicketNeeded check uses the new window.
                _ticketStartTime = ticketHeader.StartTime;
                _ticketEndTime = ticketHeader.EndTime;
                isOk = true;
                RTicketModule tariffModule = ticket.Modules.Find(x => x.ModuleKey == _TariffModuleKey);
                if (tariffModule != null)
                {
                    var calcModuleParam = tariffModule.ModuleParams.Find(x => x.Key == _CalcCountParamKey);
                    if (!string.IsNullOrEmpty(calcModuleParam.Value))
                    {
                        // int.Parse throws on a non-numeric value; the exception is not caught
                        // here.
                        _maxCalcCount = int.Parse(calcModuleParam.Value);
                    }
                }
            }
            else
            {
                errorMsg = ticket.Error.Message;
            }

            return isOk;
        }

        /// <summary>
        /// Renews when the time left is below the smaller of a tenth of the lifetime and 600000 ms
        /// (10 minutes); a 60-minute ticket renews with 6 minutes left, and a 24-hour ticket with
        /// 10.
        /// </summary>
        private bool IsUpdateTicketNeeded(DateTime startTime, DateTime endTime)
        {
            bool isNeeded = false;

            // Если до окончания тикета осталось меньше десятой части его срока или 10 минут (в зависимости от "какой меньше"),
            // запускаем обновление тикета
            double milisecInUnitTime = Math.Min((endTime - startTime).TotalMilliseconds / _MaxMinutesBeforeTicketEnd, 600000);
            if ((endTime - DateTime.Now).TotalMilliseconds < milisecInUnitTime)
                isNeeded = true;

            return isNeeded;
        }        

        private bool IsTicketChangeAllowed(InstanceInfo instInfo)
        {
            return true;
        }

        /// <summary>
        /// Returns false in every case, so UpdateTicket never takes its change branch.
        /// </summary>
        private bool IsTicketChangeNeeded(InstanceInfo instInfo)
        {
            bool isChangeNeeded = false;

            return isChangeNeeded;
        }

        /// <summary>
        /// A certificate license sends the certificate, and a key license sends its subject; any
        /// other LicenseType leaves the client unchanged.
        /// </summary>
        private void TicketClientFill(TicketServerMapClient mapClient, AppLicense license, string systemTag, Version instanceVersion,
            string ticketProductKey, string realProductKey)
        {
            if (mapClient != null)
            {
                if (license.LicenseType == 0)
                {
                    mapClient.SetAppInfo(license.Certificate, "PrivaFen", instanceVersion.ToString(), ticketProductKey, systemTag, realProductKey);
                }
                else if (license.LicenseType == 1)
                {
                    mapClient.SetAppInfo(license.Subject, "PrivaFen", instanceVersion.ToString(), ticketProductKey, systemTag, realProductKey);
                }
            }
        }

        private string GetInstanceTag(InstanceInfo instInfo)
        {
            return "";
        }
    }
}
