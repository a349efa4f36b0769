// Stand-in for the maker's ticket (licence) server client, LordaLia.TicketServer(.MapClient), which is not to be had.
// Every ticket request is refused: GetTicket answers IsOK false with an error saying so.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace LordaLia.TicketServer
{
    public enum SupportedTicketTypeEnum
    {
        Mapinfo
    }

    public class RTicketHeader
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string CUSubject { get; set; }
    }

    public class RTicketModule
    {
        public string ModuleKey { get; set; }
        public List<KeyValuePair<string, string>> ModuleParams { get; set; } = new List<KeyValuePair<string, string>>();
    }

    public class RTicketError
    {
        public string Message { get; set; }
    }

    public class RTicket
    {
        public bool IsOK { get; set; }
        public RTicketHeader Header { get; set; }
        public List<RTicketModule> Modules { get; set; } = new List<RTicketModule>();
        public RTicketError Error { get; set; }
    }

    /// <summary>Behaviour data that a ticket may carry for the calculation.</summary>
    public class BehaviorData
    {
    }
}

namespace LordaLia.TicketServer.MapClient
{
    public class TicketServerMapClient : IDisposable
    {
        private readonly string _uri;
        private string _product;

        public TicketServerMapClient(SupportedTicketTypeEnum ticketType, string uri, bool useDefaultProxy)
        {
            _uri = uri;
        }

        public BehaviorData TicketDataBehavior { get { return null; } }

        public void SetAppInfo(X509Certificate2 certificate, string appName, string appVersion, string productKey, string systemTag, string realProductKey)
        {
            _product = realProductKey;
        }

        public void SetAppInfo(string licenseSubject, string appName, string appVersion, string productKey, string systemTag, string realProductKey)
        {
            _product = realProductKey;
        }

        public RTicket GetTicket()
        {
            return new RTicket
            {
                IsOK = false,
                Error = new RTicketError { Message = "Ticket refused: the ticket server " + _uri + " is not reachable from here (stand-in), product " + _product }
            };
        }

        public void Dispose()
        {
        }
    }
}
