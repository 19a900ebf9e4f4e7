/*
 * Abstract base for marketing plugins. ImportSubscriber and ExportSubscriber run the subclass's
 * Initialization hook. Subclasses report their work through protected On helpers, which raise the
 * start, progress, finish, stopping and action events only when a handler is attached. Stop just
 * sets StopAction, and OnStoping clears it again after the Stoping handlers have run.
 */
using System;
using System.Collections.Generic;
using Qualetec.Plugins.Marketing.Args;
using Qualetec.Plugins.Marketing.Contracts;
using Qualetec.Plugins.Marketing.DTO;
using Qualetec.Windows;
using Qualetec.Windows.Plugins;

// ReSharper disable once CheckNamespace

namespace Qualetec.Plugins.Marketing
{
    public abstract class MarketingBase : Plugin, IPluginMarketing
    {
        #region Properties

        private Action<SynchronizationArgs> _syncAction;

        protected MarketingBase(string pluginName)
            : base(pluginName)
        {
        }

        /// <summary>
        /// Set by Stop and reset only in OnStoping; the private setter means subclasses can read
        /// the flag but not change it.
        /// </summary>
        protected bool StopAction { get; private set; }

        /// <summary>
        /// Zero unless a subclass overrides it.
        /// </summary>
        public virtual int DefaultCount
        {
            get { return 0; }
        }

        public Action<SynchronizationArgs> SynchronizeAction
        {
            get { return _syncAction; }
            set { _syncAction = value; }
        }


        /// <summary>
        /// Null by default, so callers must handle a plugin with no label provider.
        /// </summary>
        public virtual MarketingLabel Label
        {
            get { return null; }
        }

        #endregion

        #region Event

        public event Action<ProgressEventArgs> ExportImportStart;
        public event Action<ProgressEventArgs> ExportImportProgress;
        public event Action<EventArgs> ExportImportFinish;
        public event Action<CancelActionArgs> Stoping;
        public event Action<SynchronisationAction> ProcessAction;

        #endregion

        #region Method

        /// <summary>
        /// The base versions only run Initialization, so an override that needs that setup must
        /// call base.
        /// </summary>
        public virtual void ImportSubscriber(SubscriberList list)
        {
            Initialization();
        }
        
        public virtual void ExportSubscriber(ExportArgs args)
        {
            Initialization();
        }

        public virtual void ShowSegmentHowTo()
        {
        }
        public abstract IEnumerable<SubscriberList> GetList();

        public abstract void SetDefaultValue(string preferenceValue);

        public void Stop()
        {
            StopAction = true;
        }

        protected abstract void Initialization();

        protected abstract void Cleanup();

        protected void OnStartExportImport(ProgressEventArgs e)
        {
            if (ExportImportStart != null) ExportImportStart(e);
        }

        protected void OnExportImportProgress(ProgressEventArgs e)
        {
            if (ExportImportProgress != null) ExportImportProgress(e);
        }

        protected void OnExportImportFinish()
        {
            if (ExportImportFinish != null) ExportImportFinish(EventArgs.Empty);
        }

        /// <summary>
        /// The flag is reset only when a handler is attached; with no subscribers StopAction stays
        /// true.
        /// </summary>
        protected void OnStoping(CancelActionArgs args)
        {
            if (Stoping != null)
            {
                Stoping(args);
                StopAction = false;
            }
        }
        /// <summary>
        /// Each call gets a new Guid, so two actions with the same text remain distinct; the state
        /// defaults to None.
        /// </summary>
        protected void OnProcessAction(string action, string description, ActionState state = ActionState.None)
        {
            if (ProcessAction != null)
                ProcessAction(new SynchronisationAction
                              {Id = Guid.NewGuid(), Action = action, Description = description, State = state});
        }

        #endregion
    }
}
