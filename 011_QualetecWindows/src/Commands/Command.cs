/*
 * Opens a form through an IWindowManager, guarded by a running check and an optional lock keyed by
 * Key. Execute asks IsOkToProceed, activates the existing form if one is running, and otherwise
 * tries the lock, deferring to the manager's lock policy when refused. Holding the lock, it builds
 * and registers the form, creates and prepares the presenter, lets the manager prepare the
 * builder, hooks closing events and shows it. Subclasses supply building, registration, activation
 * and the presenter.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Args;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Commands
{
    public abstract class Command : IDisposable {
        /// <summary>
        /// Defaults to the global-namespace FormModal.Normal.
        /// </summary>
        protected Command()
            : this(global::FormModal.Normal) {
        }

        protected Command(FormModal formModal) {
            FormModal = formModal;
        }

        protected Command(FormModal formModal, ICommandInfo commandInfo) {
            FormModal = formModal;
            _commandInfo = commandInfo;
        }

        public IWindowManager Manager { get; set; }

        public FormBuilder FormBuilder { get; set; }

        public FormModal FormModal { get; set; }

        public IPresenter Presenter { get; set; }

        /// <summary>
        /// Lock identifier passed to AquireLock, ReleaseLock and the manager; only subclasses can
        /// assign it.
        /// </summary>
        public Guid Key { get; protected set; }

        private ICommandInfo _commandInfo = null;
        public ICommandInfo CommandInfo {
            get { return _commandInfo; }
            set { _commandInfo = value; }
        }

        public virtual void Execute() {
            if(IsOkToProceed()) {
                if(!IsCurrentlyRunning()) {
                    if(AquireLock(Key)) {
                        // Assigned before the try so the catch can dispose a builder whose later
                        // setup failed.
                        FormBuilder = CreateFormBuilder();

                        try {
                            RegisterForm(FormBuilder.Form);
                            CreatePresenter();
                            Presenter.PreparePresenter();
                            Manager.PreparePlugin(FormBuilder);
                            FormBuilder.FormClosing += FormBuilder_FormClosing;
                            FormBuilder.FormClosed += FormBuilder_FormClosed;
                            Manager.Show(FormBuilder);
                        }
                        catch(Exception) {
                            // Cleanup goes through Manager.ReleaseLock directly rather than the
                            // virtual ReleaseLock, and throw rethrows the original exception.
                            Manager.ReleaseLock(Key);
                            UnRegisterForm();
                            ReleaseFormBuilder();
                            throw;
                        }
                    }
                    else
                        ProcessLockPolicy(Key);
                }
                else
                    ActivateForm();
            }
        }

        protected abstract FormBuilder CreateFormBuilder();

        protected abstract bool IsCurrentlyRunning();

        protected abstract void UnRegisterForm();

        protected abstract void ActivateForm();

        protected abstract void RegisterForm(Form form);

        /// <summary>
        /// Always grants by default, so ProcessLockPolicy is reached only when a subclass overrides
        /// this.
        /// </summary>
        protected virtual bool AquireLock(Guid lockableId) {
            return true;
        }

        protected virtual void OnFormClosing(FormClosingEventArgs e) {
            // If another handler cancelled the close, the form stays registered and the lock stays
            // held.
            if(!e.Cancel) {
                UnRegisterForm();
                ReleaseLock(Key);
                ViewClosing();
            }
        }

        private void ViewClosing() {
            if(Presenter != null)
                Presenter.ViewClosing();
        }

        protected virtual void OnFormClosed(FormClosedEventArgs e) {
            // Disposing here releases the builder and the manager provider once the form has
            // closed.
            Dispose();
        }

        protected virtual void ProcessLockPolicy(Guid lockableId) {
            Manager.ProcessLockPolicy(lockableId);
        }

        /// <summary>
        /// Empty in the base class, so a normal close releases nothing unless overridden.
        /// </summary>
        protected virtual void ReleaseLock(Guid guid) {
        }

        /// <summary>
        /// Returning false makes Execute do nothing at all.
        /// </summary>
        protected virtual bool IsOkToProceed() {
            return true;
        }

        public abstract void CreatePresenter();

        public virtual event EventHandler<CommandExecuteEventArgs> Executed;

        private void FormBuilder_FormClosing(object sender, FormClosingEventArgs e) {
            OnFormClosing(e);
        }

        private void FormBuilder_FormClosed(object sender, FormClosedEventArgs e) {
            OnFormClosed(e);
        }

        /// <summary>
        /// Detaches both handlers before disposal, and the null check makes repeated calls do
        /// nothing.
        /// </summary>
        private void ReleaseFormBuilder() {
            if(FormBuilder != null) {
                FormBuilder.FormClosing -= FormBuilder_FormClosing;
                FormBuilder.FormClosed -= FormBuilder_FormClosed;
                FormBuilder.Dispose();
                FormBuilder = null;
            }
        }

        protected virtual void Dispose(bool disposing) {
            if(disposing) {
                ReleaseFormBuilder();
                if(Manager != null) {
                    // Manager is nulled after releasing its provider so a second Dispose skips
                    // this.
                    Manager.ReleaseProvider();
                    Manager = null;
                }
                _commandInfo = null;
            }
        }

        #region Implementation of IDisposable

        public void Dispose() {
            Dispose(true);
        }

        #endregion
    }
}
