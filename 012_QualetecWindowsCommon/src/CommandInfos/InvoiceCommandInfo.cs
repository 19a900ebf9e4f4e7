/*
 * Carries an invoice command's optional customer and vehicle ids, its invoice type, which defaults
 * to Invoice, a cash-sale flag, nullable flags for editing the customer or editing in part, and
 * whether the vehicle shows once created.
 */
using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class InvoiceCommandInfo : CommandInfo
    {
        public Guid? CustomerId { get; set; }
        public Guid? VehicleId { get; set; }
        public TordeMex.InvoiceType InvoiceType { get; set; } = TordeMex.InvoiceType.Invoice;   // callers name only a credit note's type
        public bool IsCashSalesInvoice { get; set; }
        public bool? AllowEditCustomer { get; set; }
        public bool? AllowPartialEdit { get; set; }
        public bool DisplayVehicleOnInvoiceCreated { get; set; }
    }
}
