/*
 * The supplier search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presentation.Supplier.Controls
{
    /// <summary>
    /// Supplier search criteria: code and name text boxes, an include-inactive check box, a Search
    /// button and a clear button. The three properties read and write those fields directly. The
    /// only logic is raising Search and Clear from the buttons.
    /// </summary>
    public class SearchSupplierControl : FieldControl, ISearchSupplierControl
    {
        private readonly TextBox _code, _name;
        private readonly CheckBox _inactive;

        public SearchSupplierControl()
        {
            _code = TextField("Code");
            _name = TextField("Name");
            _inactive = Check("Include inactive");
            var search = Field("", new Button { Text = "&Search" });
            // Fires only when someone has subscribed, and the sender is this control rather than
            // the button.
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            // A lambda is passed rather than the event's value, because Clear has no subscribers
            // yet while the constructor runs.
            ClearButton(() => Clear);
            Height = 150;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string SupplierCode { get { return _code.Text; } set { _code.Text = value; } }
        public string SupplierName { get { return _name.Text; } set { _name.Text = value; } }
        public bool IncludeInActive { get { return _inactive.Checked; } set { _inactive.Checked = value; } }
    }
}
