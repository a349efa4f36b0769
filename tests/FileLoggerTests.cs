using System;
using System.IO;
using System.Linq;
using BribeRel;
using Xunit;

namespace RailwayTariff.Tests
{
    public class FileLoggerTests
    {
        static string NewFolder()
        {
            // The folder does not exist yet, so every test also relies on FileLogger creating it.
            return Path.Combine(Path.GetTempPath(), "bribe_" + Guid.NewGuid().ToString("N"), "logs");
        }

        [Fact]
        public void SaveWritesDateTabMessageLine()
        {
            string path = Path.Combine(NewFolder(), "app.log");
            using (var log = new FileLogger(path))
            {
                log.Save("first message");
                log.Save(1, "flagged message");
            }
            // Lines end in CRLF, and each one is a date, a tab and the message.
            string[] lines = File.ReadAllText(path).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            string[] parts = lines[0].Split('\t');
            Assert.Equal("first message", parts[1]);
            // ParseExact throws on any other date layout, which fails the test.
            DateTime.ParseExact(parts[0], "dd.MM.yyyy HH:mm:ss", null);
            Assert.EndsWith("\tflagged message", lines[1]);
        }

        [Fact]
        public void FlagsOutsideLogFlagsAreNotSaved()
        {
            string path = Path.Combine(NewFolder(), "app.log");
            // The u suffix picks the flags overload. With log flags 2, flag 1 is dropped and flag
            // 2 is kept.
            using (var log = new FileLogger(path, 2u))
            {
                log.Save(1, "hidden");
                log.Save(2, "shown");
            }
            Assert.DoesNotContain("hidden", File.ReadAllText(path));
            Assert.Contains("shown", File.ReadAllText(path));
        }

        [Fact]
        public void PastMaximumLengthFileIsBackedUpAndStartedAfresh()
        {
            string path = Path.Combine(NewFolder(), "app.log");
            // The L suffix picks the maximum-length overload. A 150-character message goes past
            // 100, so the file is backed up as app.log_*.bak and a new app.log takes the later
            // lines.
            using (var log = new FileLogger(path, 100L))
            {
                log.Save(new string('a', 150));
                log.Save("after backup");
            }
            string folder = Path.GetDirectoryName(path);
            string bak = Directory.GetFiles(folder, "app.log_*.bak").Single();
            Assert.Contains(new string('a', 150), File.ReadAllText(bak));
            Assert.DoesNotContain("aaaa", File.ReadAllText(path));
            Assert.Contains("after backup", File.ReadAllText(path));
        }

        [Fact]
        public void SavingGoesOnAfterAFailedSave()
        {
            string path = Path.Combine(NewFolder(), "app.log");
            using (var log = new FileLogger(path))
            {
                log.Save("first");
                // Deleting the file under the open logger makes the next save fail and set
                // LastErrorMessage. The save after that must still write.
                File.Delete(path);
                log.Save("lost");
                Assert.NotEqual(string.Empty, log.LastErrorMessage);
                log.Save("after");
            }
            Assert.Contains("after", File.ReadAllText(path));
        }
    }
}
