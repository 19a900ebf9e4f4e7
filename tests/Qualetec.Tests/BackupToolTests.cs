/*
 * Runs the TaldeLia executable under mono against throwaway folders and checks what its backup and
 * create commands leave on disk. xUnit makes a new instance for each test, so root is a fresh temp
 * folder, and Dispose deletes it with everything in it. Run copies the executable, its config and
 * the task scheduler library into root/bin. It then rewrites the config so the tool uses the
 * test's database folder, backup folder and kept count, and returns the combined output of the
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Qualetec.Tests
{
    public class BackupToolTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "taldelia" + Guid.NewGuid().ToString("N"));

        public void Dispose() { Directory.Delete(root, true); }

        string Run(string command, string from, string to, int max, out int exitCode)
        {
            var bin = Path.Combine(root, "bin");
            Directory.CreateDirectory(bin);
            foreach (var f in new[] { "TaldeLia.exe", "TaldeLia.exe.config", "Microsoft.Win32.TaskScheduler.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TaldeLia", f), Path.Combine(bin, f), true);
            var config = Path.Combine(bin, "TaldeLia.exe.config");
            // The Replace calls change nothing unless the shipped config holds exactly these
            // strings, so the database path, backup path and value 5 must stay in step with it.
            File.WriteAllText(config, File.ReadAllText(config)
                .Replace(@"C:\Program Files\Qualetec\Qualetec Workshop Service\Database", from)
                .Replace(@"C:\TaldeLias", to).Replace("<value>5</value>", "<value>" + max + "</value>"));
            var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "TaldeLia.exe") + "\" " + command)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            var output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            p.WaitForExit();
            exitCode = p.ExitCode;
            return output;
        }

        [Fact]
        public void BackupCopiesTheDatabaseAndKeepsTheNewestFolders()
        {
            var db = Directory.CreateDirectory(Path.Combine(root, "db")).FullName;
            var backups = Path.Combine(root, "backups");
            File.WriteAllText(Path.Combine(db, "00000000000000000001.snapshot"), "state");
            foreach (var old in new[] { "Qualetec_202001010000", "Qualetec_202001020000", "Qualetec_202001030000" })
                Directory.CreateDirectory(Path.Combine(backups, old));
            Directory.CreateDirectory(Path.Combine(backups, "other"));

            int exitCode;
            // With a kept count of 2 and three prefixed folders present, the tool is expected to
            // make one new copy and remove the two oldest. The folder named other lacks the prefix
            // and must be left alone.
            Run("backup", db, backups, 2, out exitCode);

            // Ordinal order puts the uppercase Qualetec_ names before other, and the new
            // twelve-digit name after the kept one, so index 0 is the kept folder, 1 the new copy
            // and 2 other.
            var names = Directory.GetDirectories(backups).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToList();
            Assert.Equal(3, names.Count);
            Assert.Equal("Qualetec_202001030000", names[0]);
            Assert.Matches(@"^Qualetec_\d{12}$", names[1]);
            Assert.Equal("other", names[2]);
            Assert.Equal("state", File.ReadAllText(Path.Combine(backups, names[1], "00000000000000000001.snapshot")));
        }

        [Fact]
        public void BackupSkipsADatabaseBeingWritten()
        {
            var db = Directory.CreateDirectory(Path.Combine(root, "db")).FullName;
            // A snapshot.tmp file marks the database as being written, so no backup folder may be
            // made. GetDirectories throws if the backups folder itself is absent.
            File.WriteAllText(Path.Combine(db, "snapshot.tmp"), "");
            int exitCode;
            Run("backup", db, Path.Combine(root, "backups"), 5, out exitCode);
            Assert.Empty(Directory.GetDirectories(Path.Combine(root, "backups")));
        }

        [Fact]
        public void CreateNeedsWindowsTaskScheduler()
        {
            int exitCode;
            var output = Run("create", root, Path.Combine(root, "backups"), 5, out exitCode);
            // The create command must fail with a non-zero exit code and a message about the task
            // scheduler library, before it makes the backup folder.
            Assert.NotEqual(0, exitCode);
            Assert.Contains("Task Scheduler library version", output);
            Assert.False(Directory.Exists(Path.Combine(root, "backups")));
        }
    }
}
