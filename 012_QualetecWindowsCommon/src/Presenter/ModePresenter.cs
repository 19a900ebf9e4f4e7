using System;
using System.Linq;
using Qualetec.Windows.Args;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presenter
{
    /// <summary>
    /// Base of the presenters of the add, edit and view forms. PreparePresenter hooks the view's
    /// save, prepares the view, loads the data and sets the title. A save from the view checks
    /// the data, lets the subclass gather it, runs the subclass's Execute (the service call) and,
    /// when that succeeds, calls OnSaved, which by default reports the record as executed.
    /// Plug-in extensions named after the presenter's class (e.g. "AddLineItemPresenter") are applied first.
    /// </summary>
    public abstract class ModePresenter<TView> : IPresenter<TView> where TView : IModeView
    {
        protected ModePresenter(TView view)
        {
            View = view;
        }

        public TView View { get; private set; }

        public virtual event ExecuteItemHandler Executed;

        public virtual event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        /// <summary>Raised when the presenter is disposed, so its extensions can let go of it.</summary>
        public event EventHandler Disposing;

        public virtual void PreparePresenter()
        {
            foreach (var extension in ApplicationManager.Plugins.Values.SelectMany(p => p.Extensions).OfType<IModePresenterExtensionCreator>()
                .Where(e => ((Qualetec.Windows.Plugins.Interfaces.IPluginElement)e).PluginProvider == GetType().Name))
                extension.ApplyExtension(this);
            View.OnSave += View_OnSave;
            View.PrepareView();
            InitializeData();
            SetTitle();
        }

        public virtual void ViewClosing()
        {
        }

        protected virtual void InitializeData()
        {
        }

        protected virtual void SetTitle()
        {
        }

        protected virtual bool IsDataValid(NotifyType notifyType)
        {
            return View.IsValid();
        }

        protected virtual void ProcessDataTobeSaved()
        {
        }

        /// <summary>
        /// The service call that stores the data; true when it succeeded.
        /// </summary>
        protected virtual bool Execute()
        {
            return true;
        }

        protected virtual void OnSaved()
        {
            if (Executed != null)
            {
                Executed(View.UniqueId);
            }
        }

        protected virtual bool SaveData(NotifyType notifyType)
        {
            if (!IsDataValid(notifyType))
            {
                return false;
            }
            ProcessDataTobeSaved();
            return Execute();
        }

        private void View_OnSave(object sender, SaveEventArgs e)
        {
            if (SaveData(e.NotifyType))
            {
                OnSaved();
            }
        }

        public void Dispose()
        {
            if (Disposing != null) Disposing(this, EventArgs.Empty);
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.OnSave -= View_OnSave;
                View.FinalizeView();
            }
        }
    }
}
