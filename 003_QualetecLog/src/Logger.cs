/*
 * Static logger that appends plain messages and exception reports to a text file, or writes
 * exceptions to the event log. A ClientSettingsSection assigned through Configuration is parsed at
 * once into the static fields. Every write holds one writer lock for the whole process. It
 * resolves the path (the configured folder, or else the assembly's folder, plus the file name),
 * rolls an oversized file to a timestamped archive, prunes the oldest archives beyond the
 * configured count, and creates the file if it is missing.
 */
using System;
using System.IO;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Linq;
using System.Security.AccessControl;

namespace Qualetec.Log
{
    public class Logger
    {
        #region Private Member Variables

        #region Configuration variables

        /// <summary>
        /// Log(Exception) uses the text file only when this is 1; any other value sends exceptions
        /// to the event log.
        /// </summary>
        static int _loggingType = 1; // default is 1 - Custom Text File
        static string _fileName = "trace.txt";

        static ClientSettingsSection _configuration;
        /// <summary>
        /// Stays false until LoggingEnabled parses as true, and gates only Log(Exception).
        /// </summary>
        static bool _enableLogging;
        static string _filePath;
        /// <summary>
        /// Zero or below turns rolling off.
        /// </summary>
        static int _loggingRollSizeKB = 0;

        #endregion

        /// <summary>
        /// Both Log overloads share this one lock, so writes from threads in this process are
        /// serialized.
        /// </summary>
        static ReaderWriterLock _lock = new ReaderWriterLock();

        /// <summary>
        /// Zero or below turns archive pruning off.
        /// </summary>
        static int maxArchivedFiles = 0;
        /// <summary>
        /// Supplies the base name for archive files and for the pruning pattern.
        /// </summary>
        static string archivedFileName = "";

        #endregion

        #region Public Methods

        /// <summary>
        /// Write-only, and each assignment re-parses every setting.
        /// </summary>
        public static ClientSettingsSection Configuration
        {
            set
            {
                _configuration = value;
                ProcessConfiguration();
            }
        }

        public static string FileName
        {
            set
            {
                _fileName = value;
                // Only seeds the archive name while it is still blank, so an archive name already
                // taken from configuration is kept.
                if (string.IsNullOrWhiteSpace(archivedFileName))
                    archivedFileName = value;
            }
        }

        static void ProcessConfiguration()
        {
            if (_configuration != null)
            {
                try
                {
                    // A missing or unparsable setting makes TryParse yield false or 0. A missing
                    // LoggingType falls back to 1, but a non-numeric one becomes 0 and so selects
                    // the event log.
                    bool.TryParse(_configuration.Settings.Get("LoggingEnabled")?.Value.ValueXml.InnerText, out _enableLogging);
                    int.TryParse(_configuration.Settings.Get("LoggingType")?.Value.ValueXml.InnerText ?? "1", out _loggingType);
                    SettingElement pathElement = _configuration.Settings.Get("LoggingPath");
                    SettingElement archiveFileNameELement = _configuration.Settings.Get("LoggingArchivedFileName");
                    int.TryParse(_configuration.Settings.Get("LoggingRollSizeKB")?.Value.ValueXml.InnerText, out _loggingRollSizeKB);
                    int.TryParse(_configuration.Settings.Get("MaxArchivedFiles")?.Value.ValueXml.InnerText, out maxArchivedFiles);
                    // Path and archive name are only replaced when present. If a later read
                    // throws, the values assigned before it are kept and the error is swallowed.
                    if (pathElement != null)
                    {
                        _filePath = pathElement.Value.ValueXml.InnerText;
                    }
                    if (archiveFileNameELement != null)
                    {
                        archivedFileName = archiveFileNameELement.Value.ValueXml.InnerText;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public static void Log(Exception exception)
        {
            AcquireWriterLock();
            try
            {
                // Returning here still runs the finally block, so the lock is released.
                if (!_enableLogging)
                    return;

                if (_loggingType == 1) // custom text file
                {
                    WriteToCustomText(exception);
                }
                else
                {
                    WriteToEventLog(exception);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Writes to the text file whatever the enabled flag and logging type. Unlike
        /// Log(Exception), it lets IO errors reach the caller once the lock is released.
        /// </summary>
        public static void Log(string message)
        {
            AcquireWriterLock();
            StreamWriter sw = null;
            try
            {
                string path = GetFilePath();
                EnsureRollSize(path);
                EnsureFileExist(path);
                sw = new StreamWriter(path, true);
                // The invariant culture gives month/day/year with 24-hour time, whatever the
                // machine's culture.
                sw.WriteLine(string.Format("{0} :  {1}", DateTime.Now.ToString(CultureInfo.InvariantCulture), message));
            }
            finally
            {
                // The writer stays null if a step before it threw, so only an opened stream is
                // closed.
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                    sw = null;
                }
                ReleaseWriterLock();
            }
        }

        #endregion

        #region Private Methods

        static void AcquireWriterLock()
        {
            // A timeout of -1 waits without limit.
            _lock.AcquireWriterLock(-1);
        }

        static void ReleaseWriterLock()
        {
            _lock.ReleaseWriterLock();
        }

        static void EnsureRollSize(string filePath)
        {
            if (_loggingRollSizeKB > 0)
            {
                if (!File.Exists(filePath))
                    return;
                var fi = new FileInfo(filePath);
                // Divides bytes by 1000, not 1024: a 1,048,576-byte file counts as 1048.576 KB and
                // rolls under a limit of 1024.
                var fileSizeKB = fi.Length * .001;

                if (fileSizeKB >= _loggingRollSizeKB)
                {
                    // Builds the base of archivedFileName, then day-month-year, then a 12-hour
                    // hhmmss time, then the log's extension. For example, trace.txt becomes
                    // trace_ddMMyyyy_hhmmss.txt with digits filled in.
                    var newName = string.Format("{0}_{1:ddMMyyyy_hhmmss}{2}", Path.GetFileNameWithoutExtension(archivedFileName), DateTime.Now, fi.Extension);
                    var newFilePath = Path.Combine(Path.GetDirectoryName(filePath), newName);
                    try
                    {
                        // A failed move is ignored, so writing continues into the same oversized
                        // file.
                        fi.MoveTo(newFilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Pruning runs on every write, even when rolling is off or the file does not exist
            // yet.
            EnsureMaxArchiveFiles(filePath);
        }

        static void EnsureMaxArchiveFiles(string filePath)
        {
            string folderPath = Path.GetDirectoryName(filePath);
            if (Directory.Exists(folderPath) && maxArchivedFiles > 0)
            {
                DirectoryInfo di = new DirectoryInfo(folderPath);

                FileInfo fi = new FileInfo(filePath);

                // Matches the names built in EnsureRollSize, with eight digits, six digits and an
                // escaped extension. The pattern is unanchored and the base name is not escaped.
                string reString = Path.GetFileNameWithoutExtension(archivedFileName) + "_" + @"\d{8}" + "_" + @"\d{6}" + @"\" + fi.Extension;

                var archivedFiles = di.EnumerateFiles().Where(fn => Regex.Match(fn.Name, reString).Success);

                if (archivedFiles.Count() > maxArchivedFiles)
                {
                    // Sorts newest first by last write time and keeps the first maxArchivedFiles.
                    // With a limit of 3 and 5 archives, the two oldest are deleted.
                    FileInfo[] sortedArchivedFiles = archivedFiles.OrderByDescending(f => f.LastWriteTime).ToArray();

                    FileInfo[] maxArcheved = sortedArchivedFiles.Take(maxArchivedFiles).Skip(0).ToArray();

                    FileInfoComparer comparer = new FileInfoComparer();

                    var filesToDelete = sortedArchivedFiles.Except(maxArcheved, comparer);

                    foreach (var file in filesToDelete)
                    {
                        // A failed delete propagates: Log(Exception) swallows it and Log(string)
                        // passes it to the caller.
                        file.Delete();
                    }
                }
            }
        }

        static void WriteToCustomText(Exception exception)
        {
            string path = GetFilePath();
            EnsureRollSize(path);
            EnsureFileExist(path);
            // Opened before the try, so if a header line throws (for example a null Source or
            // TargetSite), the lines already written remain and the file is still closed.
            StreamWriter sw = new StreamWriter(path, true);
            try
            {
                sw.WriteLine("Source    : " + exception.Source.Trim());
                sw.WriteLine("Method    : " + exception.TargetSite.Name);
                sw.WriteLine("Date      : " + DateTime.Now.ToShortDateString());
                sw.WriteLine("Time      : " + DateTime.Now.ToShortTimeString());
                sw.WriteLine("Computer  : " + Environment.MachineName);
                sw.WriteLine("Error     : " + exception.Message);
                sw.WriteLine("Stack Trace   : \n\n" + exception.StackTrace);
                sw.WriteLine("=================================================================================");
            }
            finally
            {
                sw.Flush();
                sw.Close();
                sw = null;
            }
        }

        static void EnsureFileExist(string path)
        {
            // Creates an empty file. The access-control call is skipped on Unix, where that API is
            // not available.
            if (!File.Exists(path))
            {
                // Create a file to write to.
                FileStream fs = File.Create(path, 1024, FileOptions.Asynchronous);
                fs.Flush();
                fs.Close();
                if (Environment.OSVersion.Platform != PlatformID.Unix)
                    File.SetAccessControl(path, new FileSecurity(path, AccessControlSections.All));
            }
        }

        /// <summary>
        /// Creating the folder here means a configured folder that does not exist yet gets created
        /// on the first write.
        /// </summary>
        static string GetFilePath()
        {
            string path = _filePath;
            if (string.IsNullOrWhiteSpace(path))
            {
                path = GetDefaultPath();
            }
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            path = Path.Combine(path, _fileName);
            return path;
        }

        static string GetDefaultPath()
        {
            // CodeBase is a file URI, so its path is unescaped (for example %20 back to a space)
            // before the folder is taken.
            string p = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(p);
            string path = Uri.UnescapeDataString(uri.Path);

            return Path.GetDirectoryName(path);
        }

        static void WriteToEventLog(Exception exception)
        {
            // Combines the assembly's product name with "Error" to name the log that a newly
            // registered source is attached to.
            string source = string.Format("{0}{1}", ((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute), false)).Product, "Error");
            // The event source is the exception's own Source, and it is registered the first time
            // it is seen.
            if (!EventLog.SourceExists(exception.Source))
                EventLog.CreateEventSource(new EventSourceCreationData(exception.Source, source));

            using (var eventlog = new EventLog())
            {
                eventlog.Source = exception.Source;

                string logMessage = string.Format("{0}\n\n{1}", exception.Message, exception.StackTrace);
                eventlog.WriteEntry(logMessage, EventLogEntryType.Error);
            }
        }
        #endregion Private Methods
    }
}
