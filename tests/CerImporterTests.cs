using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace RailwayTariff.Tests
{
    public class CerImporterTests
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Pfx = Path.Combine(Dir, "data", "test.pfx");

        // runs CerImporter.exe as a user does, answering its key prompt
        static int Run(string args, out string output)
        {
            // CerImporter.exe and data/test.pfx are looked up in the tests' base directory, which
            // is also the tool's working directory.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "CerImporter.exe") + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Dir
            };
            using (var p = Process.Start(psi))
            {
                // The tool waits for a key before it exits. Writing a line and then closing input
                // answers that wait, so the run cannot hang.
                p.StandardInput.WriteLine("x");
                p.StandardInput.Close();
                // Output is read to the end before WaitForExit, because waiting first could block
                // once the redirected output pipe is full.
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // An exit code may arrive as an unsigned byte, giving 255 for -1. The sbyte cast
                // maps 255 to -1 and 252 to -4, and leaves an already negative -1 as -1.
                return (int)(sbyte)p.ExitCode;
            }
        }

        static string NewStoreName()
        {
            // A fresh store name per run keeps certificates from earlier runs out of the Single
            // and Empty checks.
            return "CerImporterTest" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void GoodImportLandsInNamedStore()
        {
            string store = NewStoreName();
            Assert.Equal(0, Run("-f=" + Pfx + " -w=pw -u -n=" + store, out _));
            using (var s = new X509Store(store, StoreLocation.CurrentUser))
            {
                s.Open(OpenFlags.ReadOnly);
                Assert.Single(s.Certificates);
                Assert.Equal("CN=CerImporter Test", s.Certificates[0].Subject);
            }

            // without -n the store is My
            Assert.Equal(0, Run("-f=" + Pfx + " -w=pw -u", out _));
            // My is shared with everything else, so only presence is checked, and the imported
            // certificate is removed by subject afterwards.
            using (var s = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                s.Open(OpenFlags.ReadWrite);
                var imported = s.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, "CN=CerImporter Test", false);
                Assert.NotEmpty(imported);
                s.RemoveRange(imported);
            }
        }

        [Fact]
        public void BadOptionsGiveTheirCodes()
        {
            // These runs expect -1 for an empty password or an unknown option, -2 for a missing
            // file and -3 for an empty store name.
            Assert.Equal(-1, Run("-f=" + Pfx + " -w= -u -n=" + NewStoreName(), out _));
            Assert.Equal(-1, Run("-f=" + Pfx + " -w=pw -u -z", out _));
            Assert.Equal(-2, Run("-f=" + Path.Combine(Dir, "data", "none.pfx") + " -w=pw -u", out _));
            Assert.Equal(-3, Run("-f=" + Pfx + " -w=pw -u -n=", out _));
        }

        [Fact]
        public void WrongPasswordPrintsErrorAndGivesMinusFour()
        {
            string output;
            Assert.Equal(-4, Run("-f=" + Pfx + " -w=wrong -u -n=" + NewStoreName(), out output));
            Assert.Contains("ERROR", output);
            Assert.Contains("Press any key for exit", output);
        }

        [Fact]
        public void AppKeyCheckRefusesCertificateWithoutOid()
        {
            string store = NewStoreName();
            string output;
            // The run gives -4 and the store stays empty, so the key check refuses before anything
            // is added.
            Assert.Equal(-4, Run("-f=" + Pfx + " -w=pw -u -n=" + store + " -k=SOMEKEY", out output));
            Assert.Contains("Certificate missing OID!", output);
            using (var s = new X509Store(store, StoreLocation.CurrentUser))
            {
                s.Open(OpenFlags.ReadOnly);
                Assert.Empty(s.Certificates);
            }
        }
    }
}
