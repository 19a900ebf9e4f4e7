/*
 * The product search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    /// <summary>
    /// Product search criteria built from labelled fields of FieldControl; the presenter reads the
    /// criteria properties and listens for Search and Clear, which the two buttons raise with this
    /// control as sender.
    /// </summary>
    public class FindProductControl : FieldControl, IFindProductControl
    {
        private readonly TextBox _code, _name, _supplier, _supplierItemNumber;
        private readonly ComboBox _type;
        private readonly Button _search;

        public FindProductControl()
        {
            _code = TextField("Product code");
            _name = TextField("Description");
            _supplier = TextField("Supplier");
            _supplierItemNumber = TextField("Supplier item no.");
            var types = EnumItems(typeof(TordeMex.ProductType));
            _type = Combo("Type", types);
            _search = Field("", new Button { Text = "&Search" });
            _search.Click += (s, e) => { if (Search != null) Search(this, e); };
            var clear = Field("", new Button { Text = "&Clear" });
            clear.Click += (s, e) => { if (Clear != null) Clear(this, e); };
            Height = 200;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        /// <summary>
        /// A plain stored value with no field of its own on the form.
        /// </summary>
        public Guid? CategoryId { get; set; }
        public string SupplierItemNumber { get { return _supplierItemNumber.Text; } set { _supplierItemNumber.Text = value; } }
        public string ProductCode { get { return _code.Text; } set { _code.Text = value; } }
        public string ProductName { get { return _name.Text; } set { _name.Text = value; } }
        public string SupplierName { get { return _supplier.Text; } set { _supplier.Text = value; } }
        public int? ProductTypeId
        {
            // Zero or a non-int selection means no type filter and reads null; writing null
            // selects 0.
            get { return _type.SelectedValue is int && (int)_type.SelectedValue != 0 ? (int)_type.SelectedValue : (int?)null; }
            set { _type.SelectedValue = value ?? 0; }
        }
        /// <summary>
        /// Typed as IButtonControl, the type a form's AcceptButton takes.
        /// </summary>
        public IButtonControl SearchButton { get { return _search; } }
        /// <summary>
        /// Enables or disables Search only; Clear stays usable.
        /// </summary>
        public bool AllowSearch { set { _search.Enabled = value; } }
        /// <summary>
        /// Hides the supplier item number box; its value can still be read and written.
        /// </summary>
        public bool ShowSupplierItemNumber { set { _supplierItemNumber.Visible = value; } }

        /// <summary>
        /// Entry starts at the product code box.
        /// </summary>
        public void SetInitialFocus()
        {
            _code.Focus();
        }
    }
}
