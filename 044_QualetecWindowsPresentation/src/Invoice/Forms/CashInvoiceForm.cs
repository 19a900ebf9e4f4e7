/*
 * Add/edit an invoice to the cash sales customer (walk-in customer details typed in by hand).
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Invoice.Controls;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presentation.Invoice.Forms
{
    [AutoFormSettings(Title = "Cash Sale Invoice", FormBuilder = typeof(CashInvoiceFormBuilder))]
    public class CashInvoiceForm : InvoiceForm, ICashInvoiceView
    {
        public CashInvoiceForm() : base(new CashSalesInvoiceControl())
        {
        }

        public new ICashSalesInvoiceControl InvoiceControl { get { return (ICashSalesInvoiceControl)base.InvoiceControl; } }
    }
}
