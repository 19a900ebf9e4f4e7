/*
 * An invoice to the cash sales customer: the invoice fields plus the walk-in customer's name,
 * phone, email and vehicle registration typed in by hand.
 */
using System.Windows.Forms;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presentation.Invoice.Controls
{
    public class CashSalesInvoiceControl : InvoiceControl, ICashSalesInvoiceControl
    {
        private readonly TextBox _name, _phone, _email, _rego;

        public CashSalesInvoiceControl()
        {
            _name = TextField("Customer name");
            _phone = TextField("Phone");
            _email = TextField("Email");
            _rego = TextField("Registration");
            IncludeCashSalesCustomer = true;
        }

        public string CustomerName { get { return _name.Text; } set { _name.Text = value; } }
        public string Phone { get { return _phone.Text; } set { _phone.Text = value; } }
        public string Email { get { return _email.Text; } set { _email.Text = value; } }
        public string VehicleRego { get { return _rego.Text; } set { _rego.Text = value; } }
    }
}
