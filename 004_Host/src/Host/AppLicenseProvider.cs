/*
 * Finds the installed license for a product key and wraps it as an AppLicense. It first asks the
 * ClientLKProvider for a software key bound to this machine's hardware fingerprint from
 * SystemInfo. If that fails, it scans the certificate store for a certificate whose product-key
 * extension matches. The license is looked up once, when the provider is constructed, and
 * AppLicense then exposes either kind through the same properties.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Management;

using ClientLKProvider;

namespace PrivaFen
{
    internal class AppLicenseProvider
    {
        /// <summary>
        /// "My" is the personal certificate store, opened in LocalMachine or CurrentUser depending
        /// on _allUsers.
        /// </summary>
        private const string ClientCertificateStoreName = "My";
        private const string OidProductKey = "2.7.186.13";

        private readonly Action<string> _log;
        private readonly string _productKey;
        private readonly bool _allUsers;
        /// <summary>
        /// Filled once in the constructor; null means neither a software key nor a matching
        /// certificate was found.
        /// </summary>
        private AppLicense _appLic;

        public event EventHandler LicenseChanged;

        protected void OnLicenseChanged()
        {
            LicenseChanged?.Invoke(this, EventArgs.Empty);
        }

        public AppLicenseProvider(string productKey, bool allUsers, Action<string> log)
        {
            _log = log;
            _productKey = productKey;
            _allUsers = allUsers;

            // The field is assigned directly rather than through AppLic, so construction raises no
            // LicenseChanged event.
            _appLic = GetLicense();
        }

        public AppLicense AppLic
        {
            get
            {
                return _appLic;
            }

            // Assigning through this setter replaces the license and notifies LicenseChanged
            // subscribers.
            private set
            {
                _appLic = value;
                OnLicenseChanged();
            }
        }

        /// <summary>
        /// Tries the software key first and falls back to the certificate store, returning null
        /// when neither yields a license.
        /// </summary>
        private AppLicense GetLicense()
        {
            ILKProvider provider = LKProvider.GetProvider(_productKey);
            // Must be set before the lookup so the provider searches the machine-wide or per-user
            // location.
            provider.AllUsers = _allUsers;

            // получаем список программных ключей в доступных командных каталогах
            string systemInfo = SystemInfo.GetSystemInfo();
            var findResult = provider.GetLicenseKey(systemInfo, null);

            // An Item1 of zero is treated as success, and Item3 then carries the LicenseKey.
            if (findResult.Item1 == 0)
            {
                return new AppLicense(findResult.Item3);
            }

            var license = GetLicenseCertificate();
            return license != null ? new AppLicense(license) : null;
        }

        /// <summary>
        /// Returns the first certificate whose extension text, upper-cased, equals _productKey; the
        /// key itself is not upper-cased here, so it must already be upper case to match.
        /// </summary>
        private X509Certificate2 GetLicenseCertificate()
        {
            X509Certificate2 ret = null;
            X509Store store = null;
            try
            {
                StoreLocation location = (_allUsers)
                    ? StoreLocation.LocalMachine
                    : StoreLocation.CurrentUser;

                store = new X509Store(ClientCertificateStoreName, location);
                // OpenExistingOnly makes a missing store throw, and the catch below turns that
                // into a null result.
                store.Open(OpenFlags.OpenExistingOnly);

                if (store.Certificates.Count > 0)
                {
                    // The false argument also returns expired or otherwise invalid certificates,
                    // so only the extension content decides the match.
                    var certs = store.Certificates.Find(X509FindType.FindByExtension, OidProductKey, false);
                    foreach (var cert in certs)
                    {
                        X509Extension ex = cert.Extensions[OidProductKey];
                        // DER UTF8String: tag 12, a one-byte length, then the text from offset 2;
                        // for example bytes 12, 3, 'A', 'B', 'C' give "ABC".
                        if (ex.RawData.Length > 1 && ex.RawData[0] == 12)
                        {
                            string s = Encoding.UTF8.GetString(ex.RawData, 2, ex.RawData[1]);
                            if (s.ToUpperInvariant() == _productKey)
                            {
                                ret = cert;
                                break;
                            }
                        }
                        // support for Utf8String encoded in sequence of other space
                        else if (ex.RawData.Length > 4 &&
                            ex.RawData[0] == 0x30 &&
                            ex.RawData[2] == 12)
                        {
                            string s = Encoding.UTF8.GetString(ex.RawData, 4, ex.RawData[3]);
                            if (s.ToUpperInvariant() == _productKey)
                            {
                                ret = cert;
                                break;
                            }
                        }
                        else
                        {
                            string s = Encoding.UTF8.GetString(ex.RawData);
                            if (s.ToUpperInvariant() == _productKey)
                            {
                                ret = cert;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The store is closed on every path, including after an exception.
                if (store != null)
                {
                    store.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Concatenates volume serial numbers, writing "Null" for a missing value; with firstOnly
        /// it stops after the first and adds no separator, otherwise serials "A1" and "B2" give
        /// "A1; B2; ".
        /// </summary>
        public static string GetHDDSerialNo(bool firstOnly)
        {
            string diskId = "";
            ManagementClass mc = new ManagementClass("Win32_LogicalDisk");
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (var mo in moc)
                {
                    diskId += (mo["VolumeSerialNumber"] == null) ? "Null" : (string)mo["VolumeSerialNumber"];
                    if (firstOnly) break;
                    diskId += "; ";
                }
            }

            return diskId;
        }
    }

    /// <summary>
    /// Uniform view of a license: LicenseType 0 comes from a certificate and 1 from a software key.
    /// </summary>
    internal class AppLicense
    {
        public AppLicense(X509Certificate2 cer)
        {
            // Type 0 tells TicketClientFill to send the certificate itself.
            LicenseType = 0;

            DateFrom = cer.NotBefore;
            DateLast = cer.NotAfter;
            Subject = cer.SubjectName.Format(false);
            Certificate = cer;

            // LicenseNumber is the MD5 of the subject as upper-case hex, in groups of four bytes:
            // i reaches 5 before bytes 5, 9 and 13, so the 16 bytes give four groups of 8 digits
            // joined by three dashes.
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(cer.Subject));
                StringBuilder sb = new StringBuilder(hash.Length * 3);
                int i = 0;
                for (int j = 0; j < hash.Length; j++)
                {
                    i++;
                    if (i == 5)
                    {
                        sb.Append("-");
                        i = 1;
                    }
                    sb.Append(hash[j].ToString("X2"));
                }
                LicenseNumber = sb.ToString();
            }
        }

        public AppLicense(LicenseKey key)
        {
            // Type 1 tells TicketClientFill to send the Subject string, since there is no
            // certificate.
            LicenseType = 1;

            LicenseNumber = key.LicenseNumber;
            DateFrom = key.DateFrom;
            // DateLast is one day before the key's DateTo; for example, a DateTo of the 10th gives
            // the 9th, while certificate licenses use NotAfter unchanged.
            DateLast = key.DateTo.AddDays(-1);
            Subject = key.Subject;
            Certificate = null;
        }

        public int LicenseType { get; private set; }

        public string LicenseNumber { get; private set; }

        public DateTime DateFrom { get; private set; }

        public DateTime DateLast { get; private set; }

        public string Subject { get; private set; }

        public X509Certificate2 Certificate { get; private set; }
    }
}
