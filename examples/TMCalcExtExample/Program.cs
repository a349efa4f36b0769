// Example: drives TMCalcExt's text protocol as a COM client does, against the host at the address given first on the
// command line (host[:port]). Then pairs of command and input follow: 2.1, 2.4 or 2.5, and its input, either the
// text itself or @file to read it from a file (\n in a literal stands for a line break).
using System;
using System.IO;
using TMCalcExtended;

namespace TMCalcExtExample
{
    internal static class Program
    {
        static void Main(string[] args)
        {
            var calc = new TMCalcExt();
            Console.WriteLine("TM_LOGON: " + calc.TM_LOGON());
            calc.SetTMCalcServiceAdress(args.Length > 0 ? args[0] : "localhost");
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                string input = args[i + 1].StartsWith("@") ? File.ReadAllText(args[i + 1].Substring(1)) : args[i + 1].Replace("\\n", "\n");
                calc.TM_CLEARDATA();
                calc.TM_SETDATA(input);
                Console.WriteLine("== " + args[i]);
                Console.WriteLine("TM_EXECUTE: " + calc.TM_EXECUTE(args[i]));
                Console.WriteLine("TM_GETRESULT: " + calc.TM_GETRESULT());
                Console.WriteLine("TM_GETLASTERROR: " + calc.TM_GETLASTERROR());
            }
            Console.WriteLine("TM_LOGOFF: " + calc.TM_LOGOFF());
        }
    }
}
