/*
 * WCF service facade for tariff and route calculations. Init builds one shared ticket manager and
 * tariff provider, and Close tears them down. Every operation except GetProductManagerState first
 * asks the manager to update the client's ticket and turns a failure into a SOAP fault before
 * doing any work. It then forwards the call to the provider with the client's product key and
 * culture. Consignment results also carry the ticket's calculation limit.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using LordaLia.Tariff.TariffProviderContracts;

namespace PrivaFen
{
    /// <summary>
    /// PerCall gives each request a new instance, so all shared state is the two static fields,
    /// which concurrent calls on different instances can reach at the same time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Single)]
    public class CalcService : ITMCalcService
    {
        private static TicketManager _manager;
        private static TariffProviderService _provider;

        /// <summary>
        /// Must run before the host opens; the provider gets GetBehaviorData as a callback, so
        /// calculation behaviour follows whatever ticket the manager holds.
        /// </summary>
        public static void Init()
        {
            _manager = new TicketManager(Program.LogAction);           
            _provider = new TariffProviderService(Program.LogAction, _manager.GetBehaviorData);
        }

        /// <summary>
        /// After this, both fields are null and any further call on the service throws a
        /// NullReferenceException.
        /// </summary>
        public static void Close()
        {
            _provider = null;
            _manager.Close();
            _manager = null;
        }

        /// <summary>
        /// Reports readiness without contacting the ticket server.
        /// </summary>
        public ProductManagerState GetProductManagerState(InstanceInfo instInfo)
        {
            return _manager.IsReady(instInfo);
        }

        public ConsCalcResultExt CalculateCons(DateTime onDate, Consignment cons, CurrencyRate[] userRates, InstanceInfo instInfo, string cultureName)
        {
            var ticketUpdate = _manager.UpdateTicket(instInfo);
            if (ticketUpdate.IsOk == false)
            {
                // Nested fault codes "TicketError", then "No code", then the Error trace level;
                // the ticket error text is both the fault detail and the reason.
                var fc = new FaultCode("TicketError", new FaultCode("No code", new FaultCode(TraceEventType.Error.ToString())));
                throw new FaultException<string>(ticketUpdate.ErrorMessage, ticketUpdate.ErrorMessage, fc);
            }

            // The client's own product key selects tariffs; the result is copied into
            // ConsCalcResultExt so it also carries the ticket's MaximumCalcCount.
            ConsCalcResult res = _provider.CalcCons(onDate, cons, instInfo.ProductKey, cultureName);
            return new ConsCalcResultExt(res, ticketUpdate.MaximumCalcCount);
        }

        public ConsCalcResultExt CalculateConsWithRoute(DateTime onDate, Consignment cons, RouteCons route, CurrencyRate[] userRates, InstanceInfo instInfo, string cultureName)
        {
            // Same ticket gate and fault shape as CalculateCons.
            var ticketUpdate = _manager.UpdateTicket(instInfo);
            if (ticketUpdate.IsOk == false)
            {
                var fc = new FaultCode("TicketError", new FaultCode("No code", new FaultCode(TraceEventType.Error.ToString())));
                throw new FaultException<string>(ticketUpdate.ErrorMessage, ticketUpdate.ErrorMessage, fc);
            }

            ConsCalcResult res = _provider.CalcConsWithRoute(onDate, cons, route, instInfo.ProductKey, cultureName);
            return new ConsCalcResultExt(res, ticketUpdate.MaximumCalcCount);
        }

        public RouteCalcResult CalculateRoute(DateTime onDate, RouteHeader routeHeader, InstanceInfo instInfo, string cultureName)
        {
            // Route results are returned as they are, without the calculation limit.
            var ticketUpdate = _manager.UpdateTicket(instInfo);
            if (ticketUpdate.IsOk == false)
            {
                var fc = new FaultCode("TicketError", new FaultCode("No code", new FaultCode(TraceEventType.Error.ToString())));
                throw new FaultException<string>(ticketUpdate.ErrorMessage, ticketUpdate.ErrorMessage, fc);
            }

            return _provider.CalcRoute(onDate, routeHeader, instInfo.ProductKey, cultureName);
        }

        public RouteConsCalcResult CalculateRouteCons(DateTime onDate, RouteHeaderCons routeHeader, InstanceInfo instInfo, string cultureName)
        {
            var ticketUpdate = _manager.UpdateTicket(instInfo);
            if (ticketUpdate.IsOk == false)
            {
                var fc = new FaultCode("TicketError", new FaultCode("No code", new FaultCode(TraceEventType.Error.ToString())));
                throw new FaultException<string>(ticketUpdate.ErrorMessage, ticketUpdate.ErrorMessage, fc);
            }

            return _provider.CalcRouteCons(onDate, routeHeader, instInfo.ProductKey, cultureName);
        }

        public CodeTariff[] GetTariffCodes(InstanceInfo instInfo, string cultureName)
        {
            // Even the tariff code list requires a valid ticket.
            var ticketUpdate = _manager.UpdateTicket(instInfo);
            if (ticketUpdate.IsOk == false)
            {
                var fc = new FaultCode("TicketError", new FaultCode("No code", new FaultCode(TraceEventType.Error.ToString())));
                throw new FaultException<string>(ticketUpdate.ErrorMessage, ticketUpdate.ErrorMessage, fc);
            }

            return _provider.GetTariffCodes(instInfo.ProductKey, cultureName);
        }

        /// <summary>
        /// Combines the count used so far, kept by the provider per product key and license
        /// subject, with the limit read from the ticket.
        /// </summary>
        public CalcCountInfo GetClientCalculationCount(InstanceInfo instInfo)
        {
            var ticketUpdate = _manager.UpdateTicket(instInfo);
            if (ticketUpdate.IsOk == false)
            {
                var fc = new FaultCode("TicketError", new FaultCode("No code", new FaultCode(TraceEventType.Error.ToString())));
                throw new FaultException<string>(ticketUpdate.ErrorMessage, ticketUpdate.ErrorMessage, fc);
            }

            string licenseSubject = _manager.GetTicketClientLicenseSubject(instInfo.ProductKey);
            CalcCountInfo info = new CalcCountInfo();
            info.CurrentCalcCount = _provider.GetClientCalculationCount(instInfo.ProductKey, licenseSubject);
            info.MaximumCalcCount = ticketUpdate.MaximumCalcCount;
            // Always true at this point, because a failed ticket update has already thrown;
            // ErrorMessage is left unset.
            info.IsOk = ticketUpdate.IsOk;
            return info;
        }
    }
}
