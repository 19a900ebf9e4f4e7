/*
 * Static hub that a WinForms application uses to reach its main window, its managers, the plugin
 * collections and a report type table, and to show forms and message boxes against that window.
 * ParentForm is the window that Show uses as MDI parent or dialog owner and that every message
 * helper uses as message box owner; ApplicationShell sets it during startup. Manager<T> passes
 * resolution through ManagerFactory to ManagerLocatorHelper, so the configurations gathered in
 * ManagerLoader must be loaded first. The message helpers go through InvokeIfRequired, so they can
 * be called from a worker thread and still run on the UI thread.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Plugins;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Qualetec.Windows
{
    public static class ApplicationManager
    {
        /// <summary>
        /// The single main window read by Show and every message helper; it is null until a caller
        /// assigns ParentForm.
        /// </summary>
        private static Form _mainForm;

        public static Form ParentForm
        {
            get
            {
                return _mainForm;
            }
            set
            {
                _mainForm = value;
            }
        }

        /// <summary>
        /// ManagerLoader.Load must have run first, because the helper calls through its static
        /// locator. If no configuration's ContractType equals T, ApplicationException is thrown.
        /// </summary>
        public static T Manager<T>()
        {
            return Qualetec.Windows.Manager.ManagerFactory<T>.Instance;
        }

        /// <summary>
        /// Its Load hands the collected configurations to the locator that Manager&lt;T&gt; reads
        /// from.
        /// </summary>
        private static WindowManagerLoader _managerLoader = new WindowManagerLoader();

        public static WindowManagerLoader ManagerLoader
        {
            get { return _managerLoader; }
        }

        private static Plugins.Plugins _plugins = new Plugins.Plugins();

        public static Plugins.Plugins Plugins
        {
            get { return General.MyPlugins; }
        }

        public static PluginProviders Providers
        {
            get { return General.MyPluginProviders; }
        }

        /// <summary>
        /// The getter returns the live table, so callers add and look up report types on it
        /// directly.
        /// </summary>
        private static Dictionary<int, Type> _reports = new Dictionary<int, Type>();

        public static Dictionary<int, Type> Reports
        {
            get { return _reports; }
        }

        /// <summary>
        /// Modal chooses the display. Normal makes the form a non-modal MDI child of the main
        /// window. Dialog blocks, centred over the main window, and disposes the form once it
        /// closes. UnDock shows a free top-level window. Any other value shows nothing.
        /// </summary>
        public static void Show(FormBuilder formBuilder)
        {
            switch (formBuilder.FormInformation.Modal)
            {
                case FormModal.Normal:
                    formBuilder.Form.MdiParent = _mainForm;
                    formBuilder.Form.Show();
                    break;
                case FormModal.Dialog:
                    var form = formBuilder.Form;
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Owner = _mainForm;
                    form.ShowDialog(_mainForm);
                    // ShowDialog does not dispose a form when it closes, so it is disposed here;
                    // formBuilder.Form must not be used after a Dialog show.
                    form.Dispose();
                    break;
                case FormModal.UnDock:
                    formBuilder.Form.Show();
                    break;
                default:
                    break;
            }
        }

        public static void MessageShow(string body, string title)
        {
            ParentForm.InvokeIfRequired(m =>
                MessageBox.Show(ParentForm, body, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk));
        }
        /// <summary>
        /// The lambda writes result. Control.Invoke is synchronous, so result is set before the
        /// return whether or not the call was marshalled.
        /// </summary>
        public static DialogResult MessageShowYesNo(string body, string title)
        {
            DialogResult result = DialogResult.None;
            ParentForm.InvokeIfRequired(m => result = MessageBox.Show(ParentForm, body, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question));

            return result;
        }

        public static DialogResult MessageBoxYesNoCancel(string body, string title)
        {
            DialogResult result = DialogResult.None;
            ParentForm.InvokeIfRequired(m => result = MessageBox.Show(ParentForm, body, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question));

            return result;
        }

        public static void MessageShowWarning(string body, string title)
        {
            ParentForm.InvokeIfRequired(m => 
                MessageBox.Show(ParentForm, body, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation));
        }



        /// <summary>
        /// Cursor.Current lasts only until WinForms next resets the cursor while processing
        /// messages, so it suits work done on the UI thread.
        /// </summary>
        public static void ApplicationBusy(bool busy)
        {
            if (busy)
                Cursor.Current = Cursors.AppStarting;
            else
                Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// A null form yields Dialog. Otherwise Form.Modal, which is true only while the form is
        /// shown by ShowDialog, maps to Dialog, and anything else maps to Normal. UnDock is never
        /// returned.
        /// </summary>
        public static FormModal GetFormDisplayMode(Form frm)
        {
            FormModal modal = FormModal.Dialog;
            if (frm != null)
                modal = frm.Modal ? FormModal.Dialog : FormModal.Normal;

            return modal;
        }

        /// <summary>
        /// From another thread this blocks on Control.Invoke until the action finishes on the
        /// control's thread. With a null control, or when already on the owning thread, the action
        /// runs inline and receives the control as it is, possibly null.
        /// </summary>
        public static void InvokeIfRequired(this Control control, Action<Control> action)
        {
            if (control != null && control.InvokeRequired)
            {
                control.Invoke(new Action(() => action(control)));
            }
            else
            {
                action(control);
            }
        }
    }
}
