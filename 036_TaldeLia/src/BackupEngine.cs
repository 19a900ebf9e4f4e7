/*
 * Copies the files of a configured source folder into a new timestamped folder under a configured
 * destination. It also registers a daily scheduled task that reruns this executable with the
 * "backup" argument. FileCopier reads its paths and retention limit from the application settings.
 * It skips the run while the source holds any .tmp file, and otherwise prunes older backup folders
 * so that at most the limit remain after the new copy, then copies.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TaldeLia
{
    public class BackupEngine
    {
        public class TaskScheduler
        {
            public void CreateTask()
            {
                using (var ts = new TaskService())
                {
                    // CodeBase is a URI, so UriBuilder converts it to a local file path; the
                    // quotes added next keep a path with spaces as a single program path for the
                    // task action.
                    var codebase = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                    var path = string.Format("\"{0}\"", codebase.Uri.LocalPath);
               
                    // Create a new task definition and assign properties
                    TaskDefinition td = ts.NewTask();
                    td.RegistrationInfo.Description = "Back up Qualetec Auto Workshop database to your Local Disk (C:) at regular intervals";

                    // Create a trigger that will fire the task at this time every day
                    DailyTrigger tw = new DailyTrigger();
                    tw.DaysInterval = 1;
                    // The start boundary is 17:00 of the current day, and with DaysInterval 1 the
                    // trigger recurs daily at that time.
                    tw.StartBoundary = DateTime.Today.AddHours(17);
                    td.Triggers.Add(tw);

                    // Create an action that will launch this program with the backup argument whenever the trigger fires
                    td.Actions.Add(new ExecAction(path, "backup", null));

                    // Register the task in the root folder
                    ts.RootFolder.RegisterTaskDefinition(@"Qualetec Daily Backup", td);
                }
            }
        }

        public class FileCopier
        {
            /// <summary>
            /// Runs one backup; the boolean outcome of BackupDatabase is not passed on to the
            /// caller.
            /// </summary>
            public void CopyDatabase()
            {
                var result = BackupDatabase();
            }

            /// <summary>
            /// Returns false only for a blank or missing source or a blank destination; a run
            /// skipped because OkToBackup refused still returns true.
            /// </summary>
            private bool BackupDatabase()
            {
                var from = Properties.Settings.Default.BackupFrom;
                var to = Properties.Settings.Default.BackupDestination;
                var max = Properties.Settings.Default.MaxBackupFolder;
                // The timestamp has minute resolution, so two runs within the same minute write
                // into the same folder and overwrite same-named files there.
                var backupName = Path.Combine(to, string.Format(@"Qualetec_{0}", DateTime.Now.ToString("yyyyMMddHHmm")));

                // Folders whose names lack this prefix-plus-twelve-digits pattern are ignored when
                // counting and pruning.
                string pattern = @"Qualetec_\d{12}";

                Console.WriteLine("Backing up Qualetec Auto Workshop database from {0} to {1}",from,to);

                if (string.IsNullOrWhiteSpace(from)) { return false; }
                if (!Directory.Exists(from)) { return false; }
                if (string.IsNullOrWhiteSpace(to)) { return false; }
                if (!Directory.Exists(to)) { Directory.CreateDirectory(to); }

                if (OkToBackup(from))
                {
                    if (Directory.Exists(to) && max > 0)
                    {
                        var diBackUp = new DirectoryInfo(to);
                        var eDi = diBackUp.EnumerateDirectories();
                        

                        var backupFolders = eDi.Where((di) => { return Regex.Match(di.Name, pattern).Success; });

                        // Example with max 5 and 7 matching folders: sorting names descending puts
                        // the newest first because the timestamp sorts lexically. The first max-1
                        // = 4 are kept and 3 are deleted, so the new copy brings the total to 5.
                        // With only 4 folders, nothing is deleted. backupFolders is a lazy query,
                        // enumerated again by Count and by the sort.
                        if (backupFolders.Count() >= max)
                        {

                            var toDelete = backupFolders.OrderByDescending((d)=>d.Name).ToArray();
                            var toReserve = toDelete.Take(max-1).Skip(0).ToArray();
                            var comparer = new FolderInfoComparer();
                            // Yields the sorted folders that are not among the reserved ones,
                            // which are then deleted with their contents.
                            var result = toDelete.Except(toReserve, comparer);
                            foreach (var d in result)
                            {
                                d.Delete(true);
                            }
                        }
                    }

                    // copySubDirs is false, so only files lying directly in the source folder are
                    // copied; its subfolders are not.
                    CopyDirectory(from, backupName, false);

                    Console.WriteLine("Back up {0} has been completed",backupName);
                }

                return true;
            }

            /// <summary>
            /// Creates the destination if needed, then copies each file in the top level of the
            /// source, overwriting same-named files. It recurses into subfolders only when
            /// copySubDirs is true, rebuilding the same tree under destDirName.
            /// </summary>
            public static void CopyDirectory(string sourceDirName, string destDirName, bool copySubDirs)
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirName);

                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                }

                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo file in files)
                {
                    string temppath = Path.Combine(destDirName, file.Name);
                    file.CopyTo(temppath, true);
                }

                if (copySubDirs)
                {
                    DirectoryInfo[] dirs = dir.GetDirectories();
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        string temppath = Path.Combine(destDirName, subdir.Name);
                        CopyDirectory(subdir.FullName, temppath, copySubDirs);
                    }
                }
            }

            /// <summary>
            /// Any .tmp file among the source's top-level files blocks the backup; the extension is
            /// compared case-insensitively, and subfolders are not checked.
            /// </summary>
            private bool OkToBackup(string sourceDirName)
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirName);

                FileInfo[] files = dir.GetFiles();

                var isBackUpFileLocked = files.Any(
                   (fi) =>
                   {
                       return fi.Extension.Equals(".tmp", StringComparison.InvariantCultureIgnoreCase);
                   });

                return !isBackUpFileLocked;
            }
        }   
    }
}
