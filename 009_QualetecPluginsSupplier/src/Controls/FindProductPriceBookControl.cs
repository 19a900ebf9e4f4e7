/*
 * The price-book search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Plugins.Supplier.Controls
{
    public class FindProductPriceBookControl : FieldControl, IFindProductPriceBookControl
    {
        private readonly TextBox _code, _description, _supplier;

        public FindProductPriceBookControl()
        {
            _code = TextField("Code");
            _description = TextField("Description");
            _supplier = TextField("Supplier");
            // The Search button is not kept in a field, so this control cannot disable it; Search
            // is raised with the control as sender.
            Field("", new Button { Text = "&Search" }).Click += (s, e) => { if (Search != null) Search(this, e); };
            Field("", new Button { Text = "C&lear" }).Click += (s, e) =>
            {
                // Clear empties all three criteria before raising Clear, so handlers search on
                // blank text.
                ProductCode = ProductDescription = SupplierName = string.Empty;
                if (Clear != null) Clear(this, e);
            };
            Height = 150;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        /// <summary>
        /// These properties read and write the text boxes directly, so a value set here shows at
        /// once.
        /// </summary>
        public string ProductCode { get { return _code.Text; } set { _code.Text = value; } }
        public string ProductDescription { get { return _description.Text; } set { _description.Text = value; } }
        public string SupplierName { get { return _supplier.Text; } set { _supplier.Text = value; } }
    }
}
