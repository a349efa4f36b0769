/*
 * Entry point that runs the host as a console app or a Windows service via ServiceManage. It
 * builds the shared calculation state, then opens a WCF ServiceHost for CalcService on a
 * BasicHttpBinding and blocks until termination is requested. It then shuts down the calculation
 * state and the host. LogAction is the single log sink, passed to the ticket and tariff
 * components, writing to a file and, when interactive, to the console.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using ServiceManage;
using BribeRel;

namespace PrivaFen
{
    internal class Program
    {
        /// <summary>
        /// Name, display name and description under which the service is installed and run.
        /// </summary>
        const string _srvName = "LordaLia.ZenlaVioService";
        const string _srvDisplayName = "LordaLia.ZenlaVioService";
        const string _srvDescription = "ZenlaVioExt service";
        const string _srvEventLogName = null;
        static System.Collections.Generic.List<string> _srvDependences = null;
        const int _srvStartStopTimeoutSeconds = 30;

        static ConsoleOutServiceManage _srvManage = null;

        /// <summary>
        /// The log goes under the machine-wide application data folder, not a per-user folder.
        /// </summary>
        private static string _logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LordaLia", "PrivaFen", "PrivaFen.log");
        static FileLogger _fileLogger = new FileLogger(_logPath, 1048576);

        /// <summary>
        /// The handler is registered first so that failures during setup are logged; the assembly
        /// GUID, or an empty string, goes to the installer settings.
        /// </summary>
        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            var assGuidAttr = (GuidAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(GuidAttribute));
            _srvManage = new ConsoleOutServiceManage(
                new InstallerSettings(assGuidAttr == null ? string.Empty : assGuidAttr.Value,
                    _srvName, _srvDisplayName, _srvDescription,
                    _srvEventLogName, _srvDependences, null, args),
                MainImp, _srvStartStopTimeoutSeconds);
            _srvManage.Run();
        }

        /// <summary>
        /// Init must finish before host.Open so the first request finds the manager; any failure
        /// sets exit code 1, logs it and, if interactive, waits for a key.
        /// </summary>
        static void MainImp(String[] args)
        {
            try
            {
                LogAction("Starting service, version: " + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
                LogAction("Starting initialization");
                CalcService.Init();
                LogAction("Initialization done");
                using (var host = new System.ServiceModel.ServiceHost(typeof(CalcService), GetBaseAddresses()))
                {
                    Binding binding = GetBinding();
                    // An empty relative address puts the endpoint at the base address.
                    host.AddServiceEndpoint(typeof(ITMCalcService), binding, String.Empty);
                    host.Open();

                    Console.WriteLine("Press <ENTER> to terminate service.");
                    // Blocks until the service manager signals termination, by Enter in console
                    // mode or a service stop.
                    _srvManage.WaitTermination();

                    CalcService.Close();
                    host.Close();
                }
            }
            catch (Exception ex)
            {
                Environment.ExitCode = 1;
                LogAction(ex.ToString());

                if (Environment.UserInteractive)
                    Console.ReadKey();
            }
        }

        private static bool CheckConfigFileIsPresent()
        {
            // Reports whether the application configuration file exists on disk.
            string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            return File.Exists(configFile);
        }

        private static System.ServiceModel.BasicHttpBinding GetBinding()
        {
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding();
            // Two-minute receive and one-minute send timeouts, and no practical limit on incoming
            // message size.
            basicHttpBinding.ReceiveTimeout = new TimeSpan(0, 2, 0);
            basicHttpBinding.SendTimeout = new TimeSpan(0, 1, 0);
            basicHttpBinding.MaxReceivedMessageSize = Int32.MaxValue;
            return basicHttpBinding;
        }

        private static System.ServiceModel.EndpointAddress GetEndpointAddress()
        {
            return new EndpointAddress("TariffProviderService");
        }

        private static Uri[] GetBaseAddresses()
        {
            // No port is given, so the HTTP default port 80 applies.
            return new Uri[] { new Uri("http://0.0.0.0/TMCalcService") };
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The cast assumes the thrown object is an Exception.
            LogAction(((Exception)e.ExceptionObject).ToString());
        }

        /// <summary>
        /// Writes to the console only when interactive, but always to the file log.
        /// </summary>
        public static void LogAction(string message)
        {
            if (Environment.UserInteractive)
                Console.WriteLine(message);

            _fileLogger.Save(message);
        }
    }
}
