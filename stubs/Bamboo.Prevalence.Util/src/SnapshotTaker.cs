// Small stand-in for the Bamboo.Prevalence.Util library, written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Bamboo.Prevalence.Util
{
    /// <summary>Takes a snapshot every period (once, at once, for TimeSpan.Zero), then deletes
    /// the files the clean-up policy selects, ignoring errors.</summary>
    public class SnapshotTaker : IDisposable
    {
        // keeps running takers reachable, so their timers live on though the caller drops the taker
        private static readonly List<SnapshotTaker> Running = new List<SnapshotTaker>();

        private readonly PrevalenceEngine _engine;
        private readonly ICleanUpPolicy _cleanUpPolicy;
        private readonly Timer _timer;

        public SnapshotTaker(PrevalenceEngine engine, TimeSpan period, ICleanUpPolicy cleanUpPolicy)
        {
            _engine = engine;
            _cleanUpPolicy = cleanUpPolicy;
            lock (Running) Running.Add(this);
            _timer = new Timer(OnTimer, null, period, period);
        }

        private void OnTimer(object state)
        {
            _engine.TakeSnapshot();
            if (_cleanUpPolicy == null)
                return;
            foreach (FileInfo file in _cleanUpPolicy.SelectFiles(_engine))
            {
                try { file.Delete(); }
                catch (Exception) { }
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
            lock (Running) Running.Remove(this);
        }
    }
}
