/*
 * Tests call Start or CalcClient before any request so that both endpoints are open. Other test
 * classes point clients at a port with no host on it to reach their no-host paths.
 */
using System;
using System.ServiceModel;
using LordaLia.Tariff.TariffProviderContracts;
using PrivaFen;
using TariffServerStub;

namespace RailwayTariff.Tests
{
    /// <summary>The tariff server stand-in and the host's CalcService, each on a ServiceHost of its own, started once.</summary>
    public static class Hosts
    {
        public const string TariffUri = "http://localhost:18090/TariffProviderService";
        public const string CalcUri = "http://localhost:18080/TMCalcService";

        /// <summary>
        /// With Lazy's default thread-safe mode, tests that ask for Value at the same moment wait
        /// for a single run of this body.
        /// </summary>
        static readonly Lazy<bool> _started = new Lazy<bool>(() =>
        {
            var tariff = new ServiceHost(typeof(TariffProviderStub), new Uri(TariffUri));
            // The empty relative address puts the endpoint at the base URI itself.
            tariff.AddServiceEndpoint(typeof(ITariffProvider), new BasicHttpBinding(), string.Empty);
            tariff.Open();

            // Init runs before this host opens, so its setup is done before the first request can
            // arrive.
            CalcService.Init();
            var calc = new ServiceHost(typeof(CalcService), new Uri(CalcUri));
            // The receive limit is raised here and on the client binding below, because each side
            // checks incoming messages against its own limit, 65536 bytes by default.
            calc.AddServiceEndpoint(typeof(ITMCalcService), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, string.Empty);
            calc.Open();
            return true;
        });

        public static void Start()
        {
            bool started = _started.Value;
        }

        public static ITMCalcService CalcClient()
        {
            Start();
            return new ChannelFactory<ITMCalcService>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(CalcUri)).CreateChannel();
        }
    }
}
