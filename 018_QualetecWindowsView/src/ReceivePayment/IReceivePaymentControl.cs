/*
 * Declares the receive payment panel. Payment fields such as amount, method, reference, date and
 * memo are read and written, while customer balance and the invoice, received and out of balance
 * totals are setter-only, so the panel shows them but can't report them back through this
 * interface. Due invoices are reached through InvoiceDueGrid, and ReceiveAmountChanged and
 * CustomerChanged tell listeners when the amount or customer changes.
 */
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.ReceivePayment
{
    public interface IReceivePaymentControl
    {
        event EventHandler ReceiveAmountChanged;

        /// <summary>
        /// CustomerId is the one read/write field here without a DataObjectField tag.
        /// </summary>
        Guid CustomerId { get; set; }

        [DataObjectField(false)]
        decimal Amount { get; set; }

        [DataObjectField(false)]
        int PaymentMethodId { get; set; }

        decimal CustomerBalance { set; }

        [DataObjectField(false)]
        string Reference { get; set; }

        [DataObjectField(false)]
        DateTime PaymentDate { get; set; }

        [DataObjectField(false)]
        string Memo { get; set; }

        IInvoiceDueGrid InvoiceDueGrid { get; }

        [DataObjectField(false)]
        decimal InvoiceAmount { set; }

        [DataObjectField(false)]
        decimal TotalReceive { set; }

        [DataObjectField(false)]
        decimal OutofBalance { set; }

        /// <summary>
        /// Disposed has the EventHandler signature a Windows Forms component's own Disposed event
        /// uses, so an implementing control can satisfy it with that event.
        /// </summary>
        event EventHandler Disposed;
        event EventHandler CustomerChanged;

        bool CheckAll { set; }

        bool AllowLimitedEdit { set; }

        bool IsCashSaleInvoice { set; }

        void InitialFocus();

        bool ShowFooter { set; }

    }
}
