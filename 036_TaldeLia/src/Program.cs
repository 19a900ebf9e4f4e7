/*
 * Command-line entry point that dispatches on the first argument. "create" registers the daily
 * backup task, and "backup" runs one copy, which is the argument the scheduled task passes.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.Win32.TaskScheduler;

namespace TaldeLia
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // Only the first argument is read, compared case-insensitively; no arguments, a
                // blank one or any other word does nothing and leaves exit code 0.
                if (args != null && args.Any())
                {
                    var arg1 = args.FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(arg1))
                    {
                        if (arg1.Equals("create", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var scheduler = new BackupEngine.TaskScheduler();
                            // Looking the task up by name first means repeated "create" runs leave
                            // an existing registration untouched.
                            using (var service = new TaskService())
                            if (service.GetTask("Qualetec Daily Backup") == null)
                            {
                                scheduler.CreateTask();
                            }
                        }
                        else if (arg1.Equals("backup", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var fsys = new BackupEngine.FileCopier();
                            fsys.CopyDatabase();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from either path is printed to standard error and reported through
                // exit code 1.
                Console.Error.WriteLine(ex);
                Environment.ExitCode = 1;
            }
        }

        
    }
}
