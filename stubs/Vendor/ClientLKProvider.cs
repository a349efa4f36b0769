// Stand-in for the maker's licence-key provider (ClientLKProvider), which is not to be had.
// It never finds a key: GetLicenseKey always answers "not found".
using System;

namespace ClientLKProvider
{
    public interface ILKProvider
    {
        bool AllUsers { get; set; }

        /// <summary>Item1: 0 when a key is found, Item2: message, Item3: the key.</summary>
        Tuple<int, string, LicenseKey> GetLicenseKey(string systemInfo, string keyFolder);
    }

    public class LicenseKey
    {
        public string LicenseNumber { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public string Subject { get; set; }
    }

    public static class LKProvider
    {
        public static ILKProvider GetProvider(string productKey)
        {
            return new NoKeyProvider(productKey);
        }

        private class NoKeyProvider : ILKProvider
        {
            private readonly string _productKey;

            public NoKeyProvider(string productKey)
            {
                _productKey = productKey;
            }

            public bool AllUsers { get; set; }

            public Tuple<int, string, LicenseKey> GetLicenseKey(string systemInfo, string keyFolder)
            {
                return Tuple.Create(1, "License key not found for product " + _productKey, (LicenseKey)null);
            }
        }
    }
}
