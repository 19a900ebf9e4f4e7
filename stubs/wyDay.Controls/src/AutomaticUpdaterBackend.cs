/*
 * Stands in for wyDay's AutomaticUpdaterBackend (not served by any registry), with only what the
 * server host (026) calls. The update server cannot be had, so there is never an update: a check
 * reports the running version as up to date and nothing is ever downloaded or installed.
 */
using System;
using System.Reflection;

namespace wyDay.Controls
{
    public enum UpdateType
    {
        Automatic
    }

    public enum UpdateStepOn
    {
        Nothing,
        UpdateDownloaded
    }

    public class BeforeArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class SuccessArgs : EventArgs
    {
        public string Version { get; set; }
    }

    public class FailArgs : EventArgs
    {
        public string ErrorTitle { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class AutomaticUpdaterBackend
    {
        public string GUID { get; set; }
        public UpdateType UpdateType { get; set; }
        public string ServiceName { get; set; }
        public string Arguments { get; set; }
        public bool ClosingForInstall { get; private set; }
        public DateTime LastCheckDate { get; private set; }
        public UpdateStepOn UpdateStepOn { get; private set; }

        public event EventHandler<BeforeArgs> BeforeChecking;
        public event EventHandler<SuccessArgs> UpToDate;
        public event EventHandler<FailArgs> CheckingFailed;
        public event EventHandler<FailArgs> DownloadingFailed;
        public event EventHandler<FailArgs> ExtractingFailed;
        public event EventHandler<FailArgs> UpdateFailed;
        public event EventHandler UpdateAvailable;
        public event EventHandler<BeforeArgs> BeforeInstalling;
        public event EventHandler ReadyToBeInstalled;
        public event EventHandler<SuccessArgs> UpdateSuccessful;

        public void Initialize()
        {
        }

        public void AppLoaded()
        {
        }

        public void ForceCheckForUpdate()
        {
            var before = new BeforeArgs();
            BeforeChecking?.Invoke(this, before);
            if (before.Cancel)
                return;

            LastCheckDate = DateTime.Now;
            var version = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            UpToDate?.Invoke(this, new SuccessArgs { Version = version.ToString() });
        }

        public void InstallNow()
        {
        }
    }
}
