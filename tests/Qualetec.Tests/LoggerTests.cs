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

            Logger.Log(new string('x', 1200));
            Assert.True(File.Exists(Path.Combine(folder, "trace.txt")));
            Logger.Log("after roll");

            var files = Directory.GetFiles(folder).Select(Path.GetFileName).ToList();
            Assert.Contains(files, f => f.StartsWith("trace_") && f.EndsWith(".txt"));
            Assert.Contains("after roll", File.ReadAllText(Path.Combine(folder, "trace.txt")));
            Assert.DoesNotContain(new string('x', 1200), File.ReadAllText(Path.Combine(folder, "trace.txt")));
        }
    }
}
