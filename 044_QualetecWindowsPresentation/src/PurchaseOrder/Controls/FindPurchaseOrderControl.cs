/*
 * The purchase order search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presentation.PurchaseOrder.Controls
{
    public class FindPurchaseOrderControl : DateSearchControl, IFindPurchaseOrderControl
    {
        private readonly TextBox _number;
        private readonly ComboBox _supplier, _status;

        public FindPurchaseOrderControl()
        {
            _number = TextField("Order no.");
            _supplier = Suppliers("Supplier");
            // The status combo is filled from the TordeMex enum and read back through Chosen and
            // Choose.
            _status = Choice("Status", typeof(TordeMex.PurchaseOrderStatus));
            // Dates filter on the order date.
            DateFilter(TordeMex.FilterDateType.Order);
            var search = Field("", new Button { Text = "&Search" });
            // Search is raised only when a handler is attached and DatesValid returns true. With
            // invalid dates the click does nothing here.
            search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            // The height is set after all fields have been added.
            Height = 170;
        }

        public event EventHandler Search;

        public string OrderNumber { get { return _number.Text; } set { _number.Text = value; } }
        /// <summary>
        /// Returns Guid.Empty when nothing is selected or SelectedValue is not a Guid.
        /// </summary>
        public Guid SupplierId { get { return _supplier.SelectedValue as Guid? ?? Guid.Empty; } set { _supplier.SelectedValue = value; } }
        public int? StatusId { get { return Chosen(_status); } set { Choose(_status, value); } }
    }
}
