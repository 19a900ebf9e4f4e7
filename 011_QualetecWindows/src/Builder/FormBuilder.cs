/*
 * Builds and configures a Windows Forms data-entry screen. Create asks the subclass's CreateForm
 * for the form and relays its closing events. Setup then applies the mode's control locking, DPI
 * scaling and caption, and starts tracking client-size changes, so Create must run first. For a
 * non-modal MDI child, a maximize is intercepted: the form is sized to fill the parent's MDI
 * client at the origin but kept in Normal state, and the next size change puts back the saved
 * size. Dispose unhooks the handlers and disposes the form unless it is modal.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Builder
{
    public abstract class FormBuilder : IFormBuilder, IDisposable
    {
        #region Fields
        /// <summary>
        /// Supplies the FormMode and FormTitle read by Setup; cleared on Dispose.
        /// </summary>
        private IFormInformation _formInfo;
        /// <summary>
        /// The pre-maximize size captured by OnMaximized and put back by OnMinimized.
        /// </summary>
        private Size _previousSize;
        /// <summary>
        /// Re-entrancy guard: setting Size and WindowState inside OnMaximized or OnMinimized raises
        /// ClientSizeChanged again, and this flag makes those nested calls do nothing.
        /// </summary>
        private bool _resizing;
        /// <summary>
        /// For MDI children this stays true while the form is really Normal but filling the parent,
        /// which is how the next size change knows to restore.
        /// </summary>
        private bool _maximized;
        #endregion

        #region Events
        /// <summary>
        /// Relayed from the form's own events, so subscribers attach to the builder and survive the
        /// form being created later.
        /// </summary>
        public virtual event FormClosingEventHandler FormClosing;
        public virtual event FormClosedEventHandler FormClosed;
        #endregion

        #region Constructors
        protected FormBuilder(IFormInformation formInfo)
        {
            _formInfo = formInfo;
        }
        #endregion

        #region Properties
        public IFormInformation FormInformation
        {
            get{return _formInfo;}
        }

        public QualetecForm Form { get; set; }
        
        #endregion

        #region Methods
        /// <summary>
        /// Must run before Setup, Clear or any size handling, since all of them dereference Form.
        /// </summary>
        public virtual void Create()
        {
            Form = CreateForm();
            Form.FormClosing += Form_FormClosing;
            Form.FormClosed += Form_FormClosed;
        }

        protected abstract QualetecForm CreateForm();
        
        /// <summary>
        /// Outside subscribers run before OnFormClosing, so a subclass override sees any Cancel
        /// they set.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FormClosing != null)
                FormClosing(sender, e);

            OnFormClosing(e);
        }

        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (FormClosed != null)
                FormClosed(sender, e);
        }

        protected virtual void OnFormClosing(FormClosingEventArgs e)
        {
        }

        public virtual void Setup()
        {
            SetupFormMode();
            Form.AutoScaleMode = AutoScaleMode.Dpi;
            // Search mode gives "Manage <title>"; other modes use the enum name, so Edit with
            // title "Customer" yields "Edit Customer". The name is the first one declared for the
            // value, since FormMode also has other names (New, EditMode ...) for the same values.
            if (_formInfo.FormMode== FormMode.Search)
                Form.Text = string.Format("{0} {1}", "Manage",_formInfo.FormTitle);
            else Form.Text = string.Format("{0} {1}", Enum.GetNames(typeof(FormMode))[Array.IndexOf(Enum.GetValues(typeof(FormMode)), _formInfo.FormMode)],_formInfo.FormTitle);
            // Subscribed here rather than in Create, so size interception starts only after Setup.
            Form.ClientSizeChanged += Form_ClientSizeChanged;
        }

        /// <summary>
        /// Resets every TextBox to empty and every ComboBox to no selection, at any nesting depth.
        /// </summary>
        public void Clear()
        {
            CliearControls(Form.Controls);
        }

        private void Form_ClientSizeChanged(object sender, EventArgs e)
        {
            OnFormSizeChanged();
        }
        
        protected virtual void OnFormSizeChanged()
        {
            // Modal or top-level forms only record their state; interception applies just to
            // non-modal MDI children.
            if (Form.Modal || !Form.IsMdiChild)
            {
                _maximized = Form.WindowState == FormWindowState.Maximized;
            }
            else
            {
                if (_resizing == false)
                {
                    // Trace: the first maximize finds _maximized false and state Maximized, so
                    // OnMaximized fills the parent and sets _maximized true; any later size change
                    // then takes the branch below and restores the saved size.
                    if (!_maximized && Form.WindowState == FormWindowState.Maximized)
                    {
                        _resizing = true;
                        OnMaximized();
                        _resizing = false;
                    }
                    else if (_maximized)
                    {
                        _resizing = true;
                        OnMinimized();
                        _resizing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Modal forms are left untouched; otherwise the saved size and Normal state are restored
        /// and both maximized flags reset.
        /// </summary>
        private void OnMinimized()
        {
            if (Form.Modal) return;
            Form.Size = _previousSize;
            Form.WindowState = FormWindowState.Normal;
            _maximized = false;
            Form.IsMaximized = false;
        }

        protected virtual void OnMaximized()
        {
            // Read before the state changes, so it holds the size the form had before maximizing.
            _previousSize = Form.RestoreBounds.Size;
            SyncWithParentSize(Form);
            // Left in Normal rather than Maximized so the form stays within the MDI client area it
            // was just sized to.
            Form.WindowState = FormWindowState.Normal;
            _maximized = true;
            Form.IsMaximized = true;
        }

        private void SyncWithParentSize(Form form)
        {
            if (form.IsMdiChild)
            {
                // If the parent has no MdiClient, the form's size and location are left unchanged.
                var client = Form.MdiParent.Controls.OfType<MdiClient>().FirstOrDefault();
                if (client != null)
                {
                    form.Size = client.ClientSize;
                    form.Location = new Point(0, 0);
                }
            }
        }

        private Size GetMdiClientWindowSize()
        {
            if (Form.IsMdiChild)
            {
                var client = Form.MdiParent.Controls.OfType<MdiClient>().FirstOrDefault();
                if (client != null)
                    return client.ClientSize;
            }
            return Screen.FromControl(Form).WorkingArea.Size;
        }
        
        private void SetupFormMode()
        {
            // Search mode, and any other value, changes no controls or buttons here.
            switch (_formInfo.FormMode)
            {
                case FormMode.Add:
                case FormMode.Edit:
                    SetupAddEditMode();
                    break;
                case FormMode.View:
                    SetupViewMode();
                    break;
                case FormMode.Delete:
                    SetupDeleteMode();
                    break;
            }
        }

        private void SetupAddEditMode()
        {
            // The cast throws InvalidCastException if the created form does not implement
            // IModeView.
            var f = (IModeView)Form;
            f.AllowCommit = false;
            f.AllowClose = true;
        }

        private void SetupViewMode()
        {
            SetupControls(Form.Controls, false);
            var f = (IModeView)Form;
            f.AllowCommit = false;
            f.AllowClose = true;
        }

        /// <summary>
        /// Inputs are disabled, both buttons enabled and the commit button relabelled with an Alt+D
        /// access key; the form must be a QualetecFormMode or the cast throws.
        /// </summary>
        private void SetupDeleteMode()
        {
            SetupControls(Form.Controls, false);
            var f = (QualetecFormMode)Form;
            f.CommitButton.Enabled = true;
            f.CloseButton.Enabled = true;
            f.CommitButton.Text = "&Delete";
        }

        private void CliearControls(Control.ControlCollection controls)
        {
            if (controls.Count > 0)
            {
                foreach (Control control in controls)
                {
                    ClearControl(control);
                }
            }
        }

        /// <summary>
        /// Only leaf controls are cleared; a container with children is recursed into and never
        /// changed itself.
        /// </summary>
        private void ClearControl(Control control)
        {
            if (control.HasChildren)
            {
                foreach (Control child in control.Controls)
                {
                    ClearControl(child);
                }
            }
            else
            {
                if (control is TextBox)
                {
                    control.Text = "";
                }
                else if (control is ComboBox)
                {
                    ((ComboBox) control).SelectedIndex = -1;
                }
            }
        }

        private void SetupControls(Control.ControlCollection controls, bool enabled)
        {
            if (controls.Count > 0)
            {
                foreach (Control control in controls)
                {
                    SetupControl(control, enabled);
                }
            }
        }

        /// <summary>
        /// Only leaves change, so panels and group boxes stay enabled while the inputs inside them
        /// lock.
        /// </summary>
        private void SetupControl(Control control, bool enabled)
        {
            if (control.HasChildren)
            {
                foreach (Control child in control.Controls)
                {
                    SetupControl(child, enabled);
                }
            }
            else
            {
                EnableDisableControl(control, enabled);
            }
        }

        private void EnableDisableControl(Control control, bool enabled)
        {
            // Labels are skipped so they keep their normal appearance when inputs are disabled.
            if(control is Label) return;
            control.Enabled = enabled;
        }
        #endregion

        /// <summary>
        /// There is no finalizer, so only the disposing path does any work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Form != null)
                {
                    Form.ClientSizeChanged -= Form_ClientSizeChanged;
                    Form.FormClosing -= Form_FormClosing;
                    Form.FormClosed -= Form_FormClosed;
                    // A modal form is detached and released here but not disposed.
                    if(!Form.Modal)
                        Form.Dispose();
                    Form = null;
                }
                
                _formInfo = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
