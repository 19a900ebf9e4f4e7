/*
 * Defines the criteria a paid-supplier-payment search works from: a supplier, a payment number, a
 * date filter with its range or period, and Search and Clear events.
 */
using System;

namespace Qualetec.Windows.View.SupplierPayment
{
    public interface IFindPaidPaymentControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        /// <summary>
        /// Nullable, so an unset supplier is told apart from a chosen one.
        /// </summary>
        Guid? SupplierId { get; set; }
        string PaymentNumber { get; set; }
        int? DateTypeFilter { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
        int? Period { get; set; }
    }
}
