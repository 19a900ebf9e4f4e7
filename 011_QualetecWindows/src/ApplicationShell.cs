/*
 * Base for an application's entry object. The constructor registers exception handling, sets the
 * WinForms rendering defaults, creates the TShell main window and publishes it as
 * ApplicationManager.ParentForm; Run then starts the message loop on it.
 * SetCompatibleTextRenderingDefault must be called before any window is created, which is why
 * TShell is constructed after it.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows
{
    public abstract class ApplicationShell<TShell> where TShell : IMainShell, new()
    {
        private TShell _shell;

        protected abstract void RegisterUnHandleException();
        protected abstract void UnRegisterUnHandledException();

        /// <summary>
        /// Two overridable members run from this constructor, so the overrides execute before any
        /// derived constructor body and cannot rely on fields that body sets.
        /// </summary>
        protected ApplicationShell()
        {
            RegisterUnHandleException();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            _shell = new TShell();
            InitializeComponents();
        }

        protected TShell Shell
        {
            get { return _shell; }
        }

        /// <summary>
        /// Application.Run blocks until the shell closes, and the OnLoaded handler is attached only
        /// for that span. The cast yields null if TShell is not a Form.
        /// </summary>
        protected virtual void Run()
        {
            _shell.OnLoaded += _shell_OnLoaded;
            Application.Run(_shell as Form);
            _shell.OnLoaded -= _shell_OnLoaded;
        }

        void _shell_OnLoaded(object sender, EventArgs e)
        {
            OnLoaded(sender, e);
        }

        protected virtual void OnLoaded(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Overrides should call the base, or ParentForm stays unset and later forms and message
        /// boxes get no owner.
        /// </summary>
        protected virtual void InitializeComponents()
        {
            ApplicationManager.ParentForm = _shell as Form;
        }
    }
}
