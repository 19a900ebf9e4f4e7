/*
 * Invoice control with free-text customer details for a cash sale, namely name, phone, email,
 * VehicleRego and reference, each marked as a non-key data field.
 */
using System.ComponentModel;
using Qualetec.Windows.View.LineItem;


namespace Qualetec.Windows.View.Invoice
{
    public interface ICashSalesInvoiceControl : IInvoiceControl
    {
        [DataObjectField(false)]
        string CustomerName { get; set; }
        [DataObjectField(false)]
        string Phone { get; set; }
        [DataObjectField(false)]
        string Email { get; set; }
        [DataObjectField(false)]
        string VehicleRego { get; set; }
        [DataObjectField(false)]
        string Reference { get; set; }
    }
}
