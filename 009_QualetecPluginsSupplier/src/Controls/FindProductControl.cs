/*
 * The product search criteria of the price-book tab; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Desktop.Controls.Product;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Product;

namespace Qualetec.Plugins.Supplier.Controls
{
    public class FindProductControl : FieldControl, IFindProductControl
    {
        private readonly CategoriesCombo _category;
        private readonly TextBox _code, _name, _supplier, _supplierItemNumber;
        private readonly Button _search;

        public FindProductControl()
        {
            // Setup must run so that the category combo's own Setup is called.
            _category = Field("Category", new CategoriesCombo());
            _code = TextField("Code");
            _name = TextField("Description");
            _supplier = TextField("Supplier");
            _supplierItemNumber = TextField("Supplier item no.");
            // The Search button is kept in a field so that SearchButton and AllowSearch can reach
            // it.
            _search = Field("", new Button { Text = "&Search" });
            // Search is raised with this control as sender, not the button.
            _search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Field("", new Button { Text = "C&lear" }).Click += (s, e) =>
            {
                // Clear resets every criterion, the category to null and the four text boxes to
                // empty, before raising Clear, so handlers see blank criteria.
                CategoryId = null;
                ProductCode = ProductName = SupplierName = SupplierItemNumber = string.Empty;
                if (Clear != null) Clear(this, e);
            };
            Height = 200;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public Guid? CategoryId { get { return _category.CategoryId; } set { _category.CategoryId = value; } }
        public string SupplierItemNumber { get { return _supplierItemNumber.Text; } set { _supplierItemNumber.Text = value; } }
        public string ProductCode { get { return _code.Text; } set { _code.Text = value; } }
        public string ProductName { get { return _name.Text; } set { _name.Text = value; } }
        public string SupplierName { get { return _supplier.Text; } set { _supplier.Text = value; } }
        /// <summary>
        /// ProductTypeId has no field on the control; it is only stored here, and Clear leaves it
        /// unchanged.
        /// </summary>
        public int? ProductTypeId { get; set; }
        public IButtonControl SearchButton { get { return _search; } }
        public bool AllowSearch { set { _search.Enabled = value; } }
        /// <summary>
        /// A hidden supplier item number box still returns its text through SupplierItemNumber.
        /// </summary>
        public bool ShowSupplierItemNumber { set { _supplierItemNumber.Visible = value; } }

        public void Setup()
        {
            _category.Setup();
        }

        /// <summary>
        /// Focus starts in the product code box.
        /// </summary>
        public void SetInitialFocus()
        {
            _code.Focus();
        }
    }
}
