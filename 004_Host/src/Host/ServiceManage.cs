/*
 * InstallerSettings carries a Windows service's identity, dependencies, account and start
 * arguments. ConsoleOutServiceManage runs the same entry delegate as a console program instead.
 * The caller calls Run, which executes the delegate with the settings' arguments on the calling
 * thread, and then calls WaitTermination to keep the process alive until a line is entered.
 */
using System;
using System.Collections.Generic;

namespace ServiceManage
{
    /// <summary>
    /// Параметры службы
    /// </summary>
    public class InstallerSettings
    {
        public InstallerSettings(string guid, string name, string displayName, string description,
            string eventLogName, List<string> dependences, string account, string[] args)
        {
            Guid = guid;
            Name = name;
            DisplayName = displayName;
            Description = description;
            EventLogName = eventLogName;
            Dependences = dependences;
            Account = account;
            // A null argument array becomes an empty array, so Args never gives null to the entry
            // delegate in Run.
            Args = args ?? new string[0];
        }

        public string Guid { get; private set; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public string Description { get; private set; }
        public string EventLogName { get; private set; }
        public List<string> Dependences { get; private set; }
        public string Account { get; private set; }
        public string[] Args { get; private set; }
    }

    /// <summary>
    /// Запуск службы как консольной программы
    /// </summary>
    public class ConsoleOutServiceManage
    {
        private readonly InstallerSettings _settings;
        private readonly Action<string[]> _mainImp;
        private readonly int _startStopTimeoutSeconds;

        public ConsoleOutServiceManage(InstallerSettings settings, Action<string[]> mainImp, int startStopTimeoutSeconds)
        {
            _settings = settings;
            _mainImp = mainImp;
            _startStopTimeoutSeconds = startStopTimeoutSeconds;
        }

        public void Run()
        {
            // Runs synchronously and returns only when the delegate returns, so the delegate must
            // start its work in the background if WaitTermination is to be reached.
            _mainImp(_settings.Args);
        }

        /// <summary>
        /// Ждать нажатия ENTER
        /// </summary>
        public void WaitTermination()
        {
            // Blocks until a line is read. If standard input is redirected and already exhausted,
            // ReadLine returns null at once and the wait ends immediately.
            Console.ReadLine();
        }
    }
}
