/*
 * Forwards calculation requests to a remote ITariffProvider over basic HTTP. The endpoint address
 * comes from the TariffProviderUri app setting or, if that is blank, from AppConfig. The security
 * mode follows the address's scheme. Each public method delegates to Call, which opens a fresh
 * channel per request and attaches the product key's behaviour data as a message header. Call logs
 * any failure under the operation's name and rethrows it as FaultException<string>.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using LordaLia.Tariff.TariffProviderContracts;
using LordaLia.TicketServer;

namespace PrivaFen
{
    /// <summary>
    /// Клиент тарифного сервера поставщика (ITariffProvider по адресу AppConfig.TariffProviderUri
    /// или по настройке TariffProviderUri в PrivaFen.exe.config)
    /// </summary>
    internal class TariffProviderService
    {
        private readonly Action<string> _log;
        private readonly Func<string, BehaviorData> _getBehaviorData;
        private readonly BasicHttpBinding _binding;
        private readonly EndpointAddress _address;

        public TariffProviderService(Action<string> log, Func<string, BehaviorData> getBehaviorData)
        {
            _log = log;
            _getBehaviorData = getBehaviorData;

            // The configuration file wins; a missing, empty or whitespace-only setting falls back
            // to AppConfig.TariffProviderUri.
            string uri = ConfigurationManager.AppSettings["TariffProviderUri"];
            if (string.IsNullOrWhiteSpace(uri))
                uri = AppConfig.TariffProviderUri;

            _binding = new BasicHttpBinding(uri.StartsWith("https:", StringComparison.OrdinalIgnoreCase)
                ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            // Raises the received-size limit from WCF's default of 65536 bytes, so large results
            // are not rejected.
            _binding.MaxReceivedMessageSize = Int32.MaxValue;
            _address = new EndpointAddress(uri);
        }

        public ConsCalcResult CalcCons(DateTime onDate, Consignment cons, string productKey, string cultureName)
        {
            // User currency rates are always sent as null from this client.
            return Call(productKey, "CalcCons", p => p.CalculateCons(onDate, cons, null, cultureName));
        }

        public ConsCalcResult CalcConsWithRoute(DateTime onDate, Consignment cons, RouteCons route, string productKey, string cultureName)
        {
            return Call(productKey, "CalcConsWithRoute", p => p.CalculateConsWithRoute(onDate, cons, route, null, cultureName));
        }

        public RouteCalcResult CalcRoute(DateTime onDate, RouteHeader routeHeader, string productKey, string cultureName)
        {
            return Call(productKey, "CalcRoute", p => p.CalculateRoute(onDate, routeHeader, cultureName));
        }

        public RouteConsCalcResult CalcRouteCons(DateTime onDate, RouteHeaderCons routeHeader, string productKey, string cultureName)
        {
            return Call(productKey, "CalcRouteCons", p => p.CalculateRouteCons(onDate, routeHeader, cultureName));
        }

        public CodeTariff[] GetTariffCodes(string productKey, string cultureName)
        {
            // The provider's list is copied with ToArray. A null result would throw there and come
            // back to the caller as a fault.
            return Call(productKey, "GetTariffCodes", p => p.GetCodeTariff(cultureName).ToArray());
        }

        public int GetClientCalculationCount(string productKey, string licenseSubject)
        {
            return Call(productKey, "GetClientCalculationCount", p => p.GetClientCalculationCount(licenseSubject));
        }

        /// <summary>
        /// Вызов тарифного сервера; данные поведения из тикета (если есть) передаются заголовком сообщения.
        /// Ошибки логируются и передаются вызывающему как fault.
        /// </summary>
        private T Call<T>(string productKey, string name, Func<ITariffProvider, T> call)
        {
            // The factory and channel are created outside the try block, so failures at this point
            // are neither logged nor converted to a fault. Only the binding and address are reused
            // between calls.
            var factory = new ChannelFactory<ITariffProvider>(_binding, _address);
            ITariffProvider channel = factory.CreateChannel();
            try
            {
                T res;
                // The scope makes OperationContext.Current belong to this channel, so a header
                // added inside it goes out with the call made inside the same scope.
                using (new OperationContextScope((IContextChannel)channel))
                {
                    BehaviorData behaviorData = _getBehaviorData(productKey);
                    if (behaviorData != null)
                        OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("BehaviorData", "http://tempuri.org/", behaviorData));
                    res = call(channel);
                }
                // Close runs inside the try block, so an error while closing is also logged and
                // rethrown as a fault.
                factory.Close();
                return res;
            }
            catch (Exception ex)
            {
                // Abort is used instead of Close because Close can itself throw on a faulted
                // channel.
                factory.Abort();
                _log(name + " error: " + ex.Message);
                // Both the fault reason and the detail are the exception message; the original
                // exception type and stack trace do not reach the caller.
                throw new FaultException<string>(ex.Message, ex.Message);
            }
        }
    }
}
