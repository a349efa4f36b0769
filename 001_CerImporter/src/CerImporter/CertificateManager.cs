/*
 * Imports a password-protected PFX file into a Windows certificate store, and can make that import
 * depend on a value held in one certificate extension. The five-argument ImportPfx passes no OID
 * and no key, so ImportPfxImpl skips every check. The seven-argument form passes the fixed _OID
 * and a required key. ImportPfxImpl loads the certificate, checks it with
 * CheckCertificateExtensions, and can first remove store entries that IsAppKeySame accepts. It
 * then adds the certificate, grants read access on its private key through
 * SetKeyPermissionNetworkService, and can copy a self-issued certificate from the file into the
 * machine Root store. Any failure is shown on a console opened by ShowConsole, waits for a key
 * press and is rethrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Linq.Expressions;
using Microsoft.Win32.SafeHandles;

namespace CerImporter
{
    static class CertificateManager
    {
        // Флаги системных хранилищ.
        static int CERT_SYSTEM_STORE_LOCATION_SHIFT = 16;
        /// <summary>
        /// Store location identifiers; each is shifted into the location bits of the flags passed
        /// to CertUnregisterSystemStore.
        /// </summary>
        static uint CERT_SYSTEM_STORE_CURRENT_USER_ID = 1;
        static uint CERT_SYSTEM_STORE_LOCAL_MACHINE_ID = 2;
        /// <summary>
        /// Combined with a location flag, this asks CertUnregisterSystemStore to delete the store
        /// rather than only unregister it.
        /// </summary>
        static uint CERT_STORE_DELETE_FLAG = 0x00000010;
        /// <summary>
        /// 1 &lt;&lt; 16 gives 0x10000.
        /// </summary>
        static uint CERT_SYSTEM_STORE_CURRENT_USER =
            CERT_SYSTEM_STORE_CURRENT_USER_ID << CERT_SYSTEM_STORE_LOCATION_SHIFT;
        /// <summary>
        /// 2 &lt;&lt; 16 gives 0x20000.
        /// </summary>
        static uint CERT_SYSTEM_STORE_LOCAL_MACHINE =
            CERT_SYSTEM_STORE_LOCAL_MACHINE_ID << CERT_SYSTEM_STORE_LOCATION_SHIFT;

        /// <summary>
        /// Native crypt32 call used only by StoreDelete; it returns false when Windows refuses the
        /// request.
        /// </summary>
        [DllImport("crypt32.dll", CharSet = CharSet.Unicode)]
        static extern bool CertUnregisterSystemStore(string systemStore, uint flags);

        /// <summary>
        /// ASN.1 UTF8String tag, looked for in extension values.
        /// </summary>
        const int _UTF8StringTag = 0x0C; // 12
        /// <summary>
        /// ASN.1 SEQUENCE tag.
        /// </summary>
        const int _SequenceTag = 0x30; // 48
        /// <summary>
        /// SEQUENCE tag and one-byte length, followed by the UTF8String tag and its one-byte
        /// length, for a total of four bytes before the text.
        /// </summary>
        const int _SequenceHeaderSize = 4;
        /// <summary>
        /// UTF8String tag plus one-byte length.
        /// </summary>
        const int _StringHeaderSize = 2;
        const int _UTF8TagSize = 1;

        // Код филиала.     2.7.186.13
        const string _OID = "2.7.186.13";

        /// <summary>
        /// Called with STD_OUTPUT_HANDLE (-11) to get the output handle of the console that
        /// AllocConsole creates.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetStdHandle(int nStdHandle);
        /// <summary>
        /// Returns zero when no new console is created, for example when the process already has
        /// one; ShowConsole ignores the result.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int AllocConsole();
        private const int STD_OUTPUT_HANDLE = -11;
        /// <summary>
        /// Code page for the writer that ShowConsole installs as Console.Out.
        /// </summary>
        private const int MY_CODE_PAGE = 1251;

        /// <summary>
        /// Deletes a named system store in the given location. For example, CurrentUser sends flags
        /// 0x10 | 0x10000 = 0x10010.
        /// </summary>
        public static bool StoreDelete(string storeName, StoreLocation location)
        {
            if (location == StoreLocation.CurrentUser)
                return CertUnregisterSystemStore(storeName, CERT_STORE_DELETE_FLAG | CERT_SYSTEM_STORE_CURRENT_USER);
            else if (location == StoreLocation.LocalMachine)
                return CertUnregisterSystemStore(storeName, CERT_STORE_DELETE_FLAG | CERT_SYSTEM_STORE_LOCAL_MACHINE);
            // Any other StoreLocation returns false without calling Windows.
            return false;
        }

        public static void ImportPfx(string fileName, string password,
            StoreLocation storeLocation, string storeName, bool isAddAuthority)
        {
            ImportPfxImpl(fileName, password,
                storeLocation, storeName, isAddAuthority, false, null, null);
        }

        public static void ImportPfx(string fileName, string password,
            StoreLocation storeLocation, string storeName, bool isAddAuthority,
            bool isClear, string appKey)
        {
            // An empty key is refused before any work starts. Program reaches this overload when
            // -c is given without -k, and the exception then leaves without the console message
            // that ImportPfxImpl would show.
            if (string.IsNullOrWhiteSpace(appKey))
                throw new ArgumentException("Parameter not set!", "appKey");

            ImportPfxImpl(fileName, password, storeLocation,
                storeName, isAddAuthority, isClear, _OID, appKey);
        }

        private static void ImportPfxImpl(string fileName, string password,
            StoreLocation storeLocation, string storeName,
            bool isAddAuthority, bool isClear, string OID, string appKey)
        {
            X509Store mCertStore = null;
            X509Store rootStore = null;

            try
            {
               
                // True only when both OID and key are empty, which only the five-argument overload
                // produces. Extension checks are then skipped, and isClear is always false on that
                // path.
                bool isTestMode = string.IsNullOrWhiteSpace(OID) && string.IsNullOrWhiteSpace(appKey);
                
                // Признак совпадения проверочного кода в сертификате
                bool isNeedAppKeyCheck = false;

                // Признак того, что в файле был найден OID
                bool isOIDExist = false;

                // Признак того, что проверочный код записан без тэгов
                bool isFlatTextExist = false;

                // Признак того, что в файле был найден тэг UTF8-строки
                bool isUtf8TagExist = false;

                // Допишем  StorageFlags: указывает на то, что ключ закрытый пользователем
                // может быть сохранен в хранилище, например, при помощи CertMgr
                // (в отличие от MachineKeySet).     
                X509KeyStorageFlags flags =
                    X509KeyStorageFlags.Exportable
                    | X509KeyStorageFlags.PersistKeySet
                    | (storeLocation == StoreLocation.CurrentUser ?
                        X509KeyStorageFlags.UserKeySet : X509KeyStorageFlags.MachineKeySet);

                // Считываем данные из файла.
                X509Certificate2 cert = new X509Certificate2(fileName, password, flags);

                // Fills all four flags from the first extension whose OID matches.
                if (!isTestMode)
                    CheckCertificateExtensions(cert, OID, appKey, out isOIDExist, out isUtf8TagExist, out isNeedAppKeyCheck, out isFlatTextExist);

                // fileAppKeySame is set only after the OID was found and one value layout was
                // recognised, so outside test mode this condition reduces to "the key matched".
                if (isTestMode || !isTestMode && isNeedAppKeyCheck != false && isOIDExist != false && (isUtf8TagExist || isFlatTextExist))
                {
                    mCertStore = new X509Store(storeName, storeLocation);
                    mCertStore.Open(OpenFlags.ReadWrite);

                    // Clearing runs before the add, so a copy of the same certificate with the
                    // same key is removed and then added again.
                    if (isClear)
                    {
                        X509Certificate2Collection collection = new X509Certificate2Collection();
                        // validOnly is false, so expired or untrusted certificates are also
                        // candidates.
                        X509Certificate2Collection certificates = mCertStore.Certificates.Find(X509FindType.FindByExtension, OID, false);
                        foreach (X509Certificate2 cert1 in certificates)
                        {
                            // Only entries whose extension value equals the key, ignoring case,
                            // are removed. Entries with the same OID but a different key stay in
                            // the store.
                            if (IsAppKeySame(cert1.Extensions[OID].RawData, appKey))
                            {
                                collection.Add(cert1);
                            }
                        }
                        mCertStore.RemoveRange(collection);
                    }

                    mCertStore.Add(cert);

                    // Runs after Add. The key was loaded with PersistKeySet, so its container
                    // survives for the ACL change.
                    SetKeyPermissionNetworkService(cert);

                    // Add certificate authority ?
                    if (isAddAuthority)
                    {
                        X509Certificate2Collection collection = new X509Certificate2Collection();
                        // The file is read again as a collection because the X509Certificate2
                        // constructor keeps a single certificate.
                        collection.Import(fileName, password, flags);

                        // Always the LocalMachine Root store, whatever storeLocation the main
                        // certificate went to.
                        rootStore = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                        rootStore.Open(OpenFlags.ReadWrite);

                        foreach (X509Certificate2 cert1 in collection)
                        {
                            // Compares issuer and subject name strings. Only the first such
                            // certificate in file order is added, then the loop stops.
                            if (cert1.Issuer == cert1.Subject)
                            {
                                rootStore.Add(cert1);
                                break;
                            }
                        }
                    }
                }
                else if (!isTestMode)
                {
                    // This branch means the key did not match, so the app key line always appears.
                    // A missing OID also leaves both encoding flags false, which gives all three
                    // lines.
                    string errorText = string.Empty;
                    if (!isOIDExist)
                    {
                        errorText = "Certificate missing OID!\n";
                    }

                    if (!isNeedAppKeyCheck)
                    {
                        errorText += "Wrong certificate app key!\n";
                    }

                    if (!isUtf8TagExist && !isFlatTextExist)
                    {
                        errorText += "Wrong app key encoding!\n";
                    }

                    throw new ArgumentException(errorText);
                }
            }
            catch (Exception x)
            {
                // Output goes to a console so the message is visible even when the process started
                // without one.
                ShowConsole();                

                Console.WriteLine("ERROR...");
                Console.WriteLine(x.Message);
                Console.WriteLine("Press any key for exit...");
                // Blocks until a key is pressed so the text stays on screen.
                Console.ReadKey();

                // The rethrow keeps the original exception; Program turns it into exit code -4.
                throw;
            }
            finally
            {
                // A store stays null if the failure came before it was opened.
                if (mCertStore != null)
                    mCertStore.Close();
                if (rootStore != null)
                    rootStore.Close();
            }
        }

        private static bool IsSelfSigned(X509Certificate2 cert)
        {
            return cert.SubjectName.RawData.SequenceEqual(cert.IssuerName.RawData);
        }

        /// <summary>
        /// Reads the value of the first extension with the given OID in one of three layouts. The
        /// first is SEQUENCE wrapping UTF8String, for example 30 05 0C 03 'a' 'b' 'c' giving "abc".
        /// The second is a bare UTF8String, 0C 03 'a' 'b' 'c'. Otherwise the whole value is taken
        /// as UTF-8 text. The text is compared with appKey after ToUpperInvariant on both.
        /// </summary>
        private static void CheckCertificateExtensions(X509Certificate2 cert, string OID, string appKey, out bool oidExist, out bool fileUtf8TagFound, out bool fileAppKeySame, out bool flatText)
        {

            oidExist = false;
            fileAppKeySame = false;
            fileUtf8TagFound = false;
            flatText = false;

            foreach (X509Extension extension in cert.Extensions)
            {
                // Найдено расширение с нужным OID
                if (extension.Oid.Value == OID)
                {
                    oidExist = true;
                    // An empty value leaves oidExist as the only true flag, so the import is
                    // refused.
                    if (extension.RawData != null && extension.RawData.Length > 0)
                    {
                        if (extension.RawData.Length > _SequenceHeaderSize && extension.RawData[0] == _SequenceTag && extension.RawData[2] == _UTF8StringTag)
                        {
                            fileUtf8TagFound = true;
                            // The text length is byte 3 of the value. If it runs past the end of
                            // the array, GetString throws ArgumentOutOfRangeException, which
                            // reaches ImportPfxImpl's catch.
                            string fileContent = System.Text.Encoding.UTF8.GetString(extension.RawData, 4, extension.RawData[3]).ToUpperInvariant();
                            if (fileContent == appKey.ToUpperInvariant())
                            {
                                fileAppKeySame = true;
                                break;
                            }
                        }
                        else if (extension.RawData.Length > _StringHeaderSize && extension.RawData[0] == _UTF8StringTag)
                        {
                            fileUtf8TagFound = true;
                            // The text length is byte 1 and the text starts at offset 2.
                            string fileContent = System.Text.Encoding.UTF8.GetString(extension.RawData, 2, extension.RawData[1]).ToUpperInvariant();
                            if (fileContent == appKey.ToUpperInvariant())
                            {
                                fileAppKeySame = true;
                                break;
                            }
                        }
                        else
                        {
                            // Neither tag was found, so every byte is text and flatText marks that
                            // layout.
                            flatText = true;
                            if (System.Text.Encoding.UTF8.GetString(extension.RawData, 0, extension.RawData.Length).ToUpperInvariant() == appKey.ToUpperInvariant())
                            {
                                fileAppKeySame = true;
                                break;
                            }
                        }
                    }
                    // Stops after the first matching extension even when its key differs, so a
                    // later extension with the same OID is never examined.
                    break;
                }
            }
        }

        /// <summary>
        /// Uses the same three layouts as CheckCertificateExtensions but only returns whether the
        /// key matched. ImportPfxImpl's clearing step calls it once per store certificate. A null
        /// or empty value returns false.
        /// </summary>
        private static bool IsAppKeySame(byte[] rawData, string appKey)
        {
            bool result = false;
            if (rawData != null && rawData.Length > 0)
            {
                if (rawData.Length > _SequenceHeaderSize && rawData[0] == _SequenceTag && rawData[2] == _UTF8StringTag)
                {
                    string fileContent = System.Text.Encoding.UTF8.GetString(rawData, 4, rawData[3]).ToUpperInvariant();
                    if (fileContent == appKey.ToUpperInvariant())
                        result = true;
                }
                else if (rawData.Length > _StringHeaderSize && rawData[0] == _UTF8StringTag)
                {
                    string fileContent = System.Text.Encoding.UTF8.GetString(rawData, 2, rawData[1]).ToUpperInvariant();
                    if (fileContent == appKey.ToUpperInvariant())
                        result = true;
                }
                else
                {
                    if (System.Text.Encoding.UTF8.GetString(rawData, 0, rawData.Length).ToUpperInvariant() == appKey.ToUpperInvariant())
                        result = true;
                }
            }
            return result;
        }

        private static void SetKeyPermissionNetworkService(X509Certificate2 certificate)
        {
            // Null when the private key is not a CSP-based RSA key; then nothing is changed.
            RSACryptoServiceProvider rsa = certificate.PrivateKey as RSACryptoServiceProvider;

            if (rsa != null && rsa.CspKeyContainerInfo.CryptoKeySecurity != null)
            {
                CspKeyContainerInfo info = rsa.CspKeyContainerInfo;

                // Reopens the same key container with its current security descriptor.
                // UseMachineKeyStore is set even for CurrentUser imports.
                CspParameters cspparams = new CspParameters(info.ProviderType, info.ProviderName, info.KeyContainerName)
                {
                    Flags = CspProviderFlags.UseMachineKeyStore,
                    CryptoKeySecurity = info.CryptoKeySecurity
                };

                // Well-known Network Service account.
                var sid = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);

                CryptoKeyAccessRule rule = new CryptoKeyAccessRule(
                    sid,
                    CryptoKeyRights.GenericRead,
                    AccessControlType.Allow);


                // The rule goes into the copied security object that cspparams carries.
                cspparams.CryptoKeySecurity.AddAccessRule(rule);

                // Creating the provider with CryptoKeySecurity set is what writes the updated ACL
                // to the container; the object itself is not used.
                using (var rsaCopy = new RSACryptoServiceProvider(cspparams))
                {
                }
            }
            return;
        }   // конец SetKeyPermissionNetworkService

        /// <summary>
        /// Открыть консоль.
        /// </summary>
        private static void ShowConsole()
        {
            // Gives the process a console if it has none.
            AllocConsole();
            Console.Out.Flush(); // Mono: дескриптор консоли регистрируется при первом обращении к Console.Out

            IntPtr stdHandle = GetStdHandle(STD_OUTPUT_HANDLE);
            // ownsHandle is true, so the handle is closed when the SafeFileHandle is released.
            SafeFileHandle hfConsoleOut = new SafeFileHandle(stdHandle, true);

            FileStream fs = new FileStream(hfConsoleOut, FileAccess.Write);

            Encoding myEncode = Encoding.GetEncoding(MY_CODE_PAGE);
            StreamWriter wr = new StreamWriter(fs, myEncode);
            // Without AutoFlush, text could stay buffered while Console.ReadKey blocks.
            wr.AutoFlush = true;
            Console.SetOut(wr);
            // Applies the same code page to the console itself so the written bytes display as
            // intended.
            Console.OutputEncoding = myEncode;
        }
    }
}
