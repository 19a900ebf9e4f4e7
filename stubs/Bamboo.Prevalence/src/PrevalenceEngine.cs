// Small stand-in for the Bamboo.Prevalence library, written for this project.
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Bamboo.Prevalence.Implementation;

namespace Bamboo.Prevalence
{
    /// <summary>Keeps one live system in memory; every command is written to the numbered
    /// .commandlog before it runs, and TakeSnapshot writes the whole system to a numbered .snapshot.</summary>
    public class PrevalenceEngine
    {
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private readonly BinaryFormatter _formatter = new BinaryFormatter();
        private readonly object _system;
        private FileStream _log;
        private long _nextNumber;

        internal PrevalenceEngine(Type systemType, string prevalenceBase)
        {
            PrevalenceBase = Directory.CreateDirectory(prevalenceBase);
            var finder = new NumberedFileFinder(PrevalenceBase);
            FileInfo snapshot = finder.LastSnapshot;
            long snapshotNumber = 0;
            if (snapshot == null)
                _system = Activator.CreateInstance(systemType);
            else
            {
                snapshotNumber = NumberedFileFinder.GetNumber(snapshot);
                using (FileStream stream = snapshot.OpenRead())
                    _system = _formatter.Deserialize(stream);
            }
            foreach (FileInfo log in finder.Files.Where(f => f.Extension == NumberedFileFinder.CommandLogExtension
                && NumberedFileFinder.GetNumber(f) > snapshotNumber))
            {
                using (var stream = new FileStream(log.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    while (stream.Position < stream.Length)
                    {
                        var command = (ICommand)_formatter.Deserialize(stream);
                        // a command that failed when it was first run fails again here, as then
                        try { command.Execute(_system); }
                        catch (Exception) { }
                    }
            }
            _nextNumber = finder.Files.Count == 0 ? 1 : NumberedFileFinder.GetNumber(finder.Files.Last()) + 1;
        }

        internal DirectoryInfo PrevalenceBase { get; }

        public object PrevalentSystem
        {
            // Gives the live object, not the proxy that the library's transparent engine hands
            // out. So calls made on it here are neither written to the command log nor run under
            // the engine's lock; only commands passed to ExecuteCommand are.
            get { return _system; }
        }

        public object ExecuteCommand(ICommand command)
        {
            _lock.EnterWriteLock();
            try
            {
                var buffer = new MemoryStream();
                _formatter.Serialize(buffer, command);
                if (_log == null)
                    _log = new FileStream(NextFileName(NumberedFileFinder.CommandLogExtension), FileMode.CreateNew, FileAccess.Write, FileShare.Read);
                buffer.WriteTo(_log);
                _log.Flush(true);
                return command.Execute(_system);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public object ExecuteQuery(IQuery query)
        {
            _lock.EnterReadLock();
            try
            {
                return query.Execute(_system);
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        public void TakeSnapshot()
        {
            _lock.EnterWriteLock();
            try
            {
                string fileName = NextFileName(NumberedFileFinder.SnapshotExtension);
                using (var stream = new FileStream(fileName + ".tmp", FileMode.Create, FileAccess.Write))
                {
                    _formatter.Serialize(stream, _system);
                    stream.Flush(true);
                }
                File.Move(fileName + ".tmp", fileName);
                if (_log != null)
                {
                    _log.Dispose();
                    _log = null;
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        private string NextFileName(string extension)
        {
            return Path.Combine(PrevalenceBase.FullName, string.Format("{0:00000000000000000000}", _nextNumber++) + extension);
        }
    }
}
