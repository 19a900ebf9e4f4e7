/*
 * One custom list entry being added or edited, with its own save and cancel buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.CustomList;

namespace Qualetec.Windows.Presentation.CustomList.Controls
{
    /// <summary>
    /// Edits a single entry's description. It reports validated saves, cancels and changes as
    /// events and leaves the work to whoever handles them.
    /// </summary>
    public class CustomListDetail : FieldControl, ICustomListDetail
    {
        private readonly TextBox _description;
        private readonly CheckBox _system;
        private readonly Button _save, _cancel;

        public CustomListDetail()
        {
            _description = TextField("Description");
            _system = Check("System entry");
            // Shows the system flag but never lets the user change it.
            _system.Enabled = false;
            _save = Field("", new Button { Text = "&Save" });
            _cancel = Field("", new Button { Text = "&Cancel" });
            // Save is routed through NotifyCommit, so an empty description stops it there.
            _save.Click += (s, e) => NotifyCommit();
            // Cancel is raised first, then Cancelled; CustomListControl listens only to Cancelled.
            _cancel.Click += (s, e) => { if (Cancel != null) Cancel(this, e); RaiseCancelled(); };
            // Any change the base class reports turns Save on and is passed on as DataChanged.
            Changed += (s, e) => { AllowSave = true; if (DataChanged != null) DataChanged(this, e); };
            Height = 130;
        }

        public event EventHandler DataChanged;
        public event EventHandler Cancel;
        public event EventHandler Cancelled;
        public event EventHandler Save;
        public event EventHandler Saved;

        /// <summary>
        /// Assigned by CustomListControl.Edit; nothing in this class reads it.
        /// </summary>
        public int CustomLisTypeId { get; set; }
        public string Description { get { return _description.Text; } set { _description.Text = value; } }
        public bool IsSystem { get { return _system.Checked; } set { _system.Checked = value; } }
        public bool AllowSave { get { return _save.Enabled; } set { _save.Enabled = value; } }
        public bool AllowCancle { set { _cancel.Enabled = value; } }
        /// <summary>
        /// Only the description's ReadOnly flag changes; the Save and Cancel buttons are not
        /// affected.
        /// </summary>
        public bool AllowEdit { set { _description.ReadOnly = !value; } }

        public bool IsValid()
        {
            // Whitespace-only text such as "   " counts as empty and is invalid.
            return !string.IsNullOrWhiteSpace(Description);
        }

        public void RaiseCancelled()
        {
            if (Cancelled != null) Cancelled(this, EventArgs.Empty);
        }

        public void RaiseSaved()
        {
            if (Saved != null) Saved(this, EventArgs.Empty);
        }

        public void NotifyCommit()
        {
            // Invalid input raises nothing and shows no message; Saved is left to the handler to
            // raise.
            if (IsValid() && Save != null) Save(this, EventArgs.Empty);
        }
    }
}
