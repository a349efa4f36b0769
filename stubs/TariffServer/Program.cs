// Stand-in for the vendor's tariff server: hosts TariffProviderStub (see its top for the rule) on BasicHttpBinding
// at http://localhost:<port>/TariffProviderService, the port from the first argument (default 8090); stops on ENTER.
using System;
using System.ServiceModel;
using LordaLia.Tariff.TariffProviderContracts;

namespace TariffServerStub
{
    internal class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            var uri = new Uri("http://localhost:" + port + "/TariffProviderService");
            using (var host = new ServiceHost(typeof(TariffProviderStub), uri))
            {
                host.AddServiceEndpoint(typeof(ITariffProvider), new BasicHttpBinding { MaxReceivedMessageSize = Int32.MaxValue }, string.Empty);
                host.Open();
                Console.WriteLine("Tariff server stand-in at " + uri + ". Press <ENTER> to stop.");
                Console.ReadLine();
            }
        }
    }
}
