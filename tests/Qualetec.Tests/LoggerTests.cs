/*
 * Checks the file logger against settings built in code rather than read from a config file: it
 * writes the file, rolls it over past its size limit, and prunes archives past their maximum.
 * Logger keeps FileName and Configuration in static members, so each test sets both before it logs
 * and uses its own folder under the temp path.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml;
using Qualetec.Log;
using Xunit;

namespace Qualetec.Tests
{
    public class LoggerTests
    {
        /// <summary>
        /// Builds one setting whose value is a value element holding the text, the form in which a
        /// client settings section keeps it.
        /// </summary>
        static SettingElement Setting(string name, string value)
        {
            var element = new SettingElement(name, SettingsSerializeAs.String);
            var doc = new XmlDocument();
            var node = doc.CreateElement("value");
            node.InnerText = value;
            element.Value = new SettingValueElement { ValueXml = node };
            return element;
        }

        [Fact]
        public void LogWritesTheFileAndRollsItPastItsSize()
        {
            var folder = Path.Combine(Path.GetTempPath(), "qlog" + Guid.NewGuid().ToString("N"));
            var section = new ClientSettingsSection();
            foreach (var s in new[] { Setting("LoggingEnabled", "True"), Setting("LoggingType", "1"), Setting("LoggingPath", folder),
                Setting("LoggingRollSizeKB", "1"), Setting("MaxArchivedFiles", "3"), Setting("LoggingArchivedFileName", "trace.txt") })
                section.Settings.Add(s);
            Logger.FileName = "trace.txt";
            Logger.Configuration = section;

            // With a roll size of 1 KB, these 1200 characters exceed the limit, so the next log
            // call first moves the file to an archive.
            Logger.Log(new string('x', 1200));
            Assert.True(File.Exists(Path.Combine(folder, "trace.txt")));
            Logger.Log("after roll");

            var files = Directory.GetFiles(folder).Select(Path.GetFileName).ToList();
            // The archive keeps the trace name with an underscore suffix, and the fresh file holds
            // only the later line.
            Assert.Contains(files, f => f.StartsWith("trace_") && f.EndsWith(".txt"));
            Assert.Contains("after roll", File.ReadAllText(Path.Combine(folder, "trace.txt")));
            Assert.DoesNotContain(new string('x', 1200), File.ReadAllText(Path.Combine(folder, "trace.txt")));
        }

        [Fact]
        public void ASettingLeftOutKeepsTheOthers_AndTheOldestArchivesGoPastTheMaximum()
        {
            var folder = Path.Combine(Path.GetTempPath(), "qlog" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var written = new DateTime(2026, 1, 2);
            // Three archives are made with write times a day apart, newest first, in the same
            // order as the dates in their names.
            foreach (var name in new[] { "trace_02012026_100000.txt", "trace_01012026_090000.txt", "trace_31122025_110000.txt" })
            {
                File.WriteAllText(Path.Combine(folder, name), name);
                File.SetLastWriteTime(Path.Combine(folder, name), written);
                written = written.AddDays(-1);
            }
            var section = new ClientSettingsSection();
            foreach (var s in new[] { Setting("LoggingEnabled", "True"), Setting("LoggingType", "1"), Setting("LoggingPath", folder),
                Setting("MaxArchivedFiles", "2"), Setting("LoggingArchivedFileName", "trace.txt") })
                section.Settings.Add(s);
            Logger.FileName = "trace.txt";
            Logger.Configuration = section;

            // No roll size is set here, yet the line is still written and the archives are still
            // pruned.
            Logger.Log("no roll size set");

            Assert.Contains("no roll size set", File.ReadAllText(Path.Combine(folder, "trace.txt")));
            // With at most two archives kept, the earliest-written one is gone. The ordinal sort
            // puts trace.txt first because a dot sorts before an underscore.
            Assert.Equal(new[] { "trace.txt", "trace_01012026_090000.txt", "trace_02012026_100000.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        }
    }
}
