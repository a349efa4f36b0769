/*
 * Shared constants for the host: product identity, service endpoints, the product keys the app
 * handles and the deployment location.
 */
using System.Collections.Generic;

//версия 4.8

namespace PrivaFen
{
    internal static class AppConfig
    {
        public const string ProductName = "PrivaFen";
        public const string OID = "2.7.186.13";
        public const string ProductKey = "PrivaFen";
        public const string CompanyName = "LordaLia";
        public const string TicketServerUri = "https://licensing.vendor.example/TicketServer";
        public const string TariffProviderUri = "https://tariffs.vendor.example/TariffProviderService";
        /// <summary>
        /// A mutable static field, not a const, so it can be changed at run time.
        /// </summary>
        public static HostLocationType Location = HostLocationType.Prod;

        /// <summary>
        /// Product keys the app accepts; "TMCALCEXT" is mapped to "VELRAREN" when the ticket
        /// manager is built.
        /// </summary>
        public static List<string> AppProductKeys = new List<string>
        {
        "TMCALCEXT",
        "VELRAREN",
        };
    }
}
