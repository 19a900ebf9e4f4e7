/*
 * Defines the entry form for a supplier payment. It holds the supplier, amount, method, date,
 * reference and memo, and it embeds the grid of invoices due. Totals and the balance are pushed in
 * through set-only properties. Events report changes to the amount and the supplier, and disposal.
 */
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.SupplierPayment
{
    public interface ISupplierPaymentControl
    {
        event EventHandler PaymentAmountChanged;

        Guid SupplierId { get; set; }

        /// <summary>
        /// DataObjectField(false) marks the property as a data field that is not a primary key.
        /// </summary>
        [DataObjectField(false)]
        decimal Amount { get; set; }

        [DataObjectField(false)]
        int PaymentMethodId { get; set; }

        /// <summary>
        /// Display-only: the form receives the balance but offers no getter for it.
        /// </summary>
        decimal SupplierBalance { set; }
      
        [DataObjectField(false)]
        string Reference { get; set; }
      
        [DataObjectField(false)]
        DateTime PaymentDate { get; set; }
     
        [DataObjectField(false)]
        string Memo { get; set; }

        /// <summary>
        /// Gives access to the embedded grid, so callers can reach its events and selections
        /// through this form.
        /// </summary>
        ISupplierInvoiceDueGrid InvoiceDueGrid { get; }

        /// <summary>
        /// InvoiceAmount, TotalPayed and OutofBalance are all write-only results, so the form
        /// displays them but never calculates them.
        /// </summary>
        [DataObjectField(false)]
        decimal InvoiceAmount { set; }

        [DataObjectField(false)]
        decimal TotalPayed { set; }

        [DataObjectField(false)]
        decimal OutofBalance { set; }

        /// <summary>
        /// Lets callers detach their handlers when the form goes away.
        /// </summary>
        event EventHandler Disposed;

        event EventHandler SupplierChanged;

        bool CheckAll { set;}

        /// <summary>
        /// Write-only switch for a restricted editing mode.
        /// </summary>
        bool AllowLimitedEdit { set;}

        void InitialFocus();

    }
}
