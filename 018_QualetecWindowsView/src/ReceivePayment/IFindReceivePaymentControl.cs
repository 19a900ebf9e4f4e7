/*
 * Declares the search criteria panel for received payments; every criterion except the payment
 * number is nullable, so each can be left unset, and the panel raises Search and Clear.
 */
using System;

namespace Qualetec.Windows.View.ReceivePayment
{
    public interface IFindReceivePaymentControl
    { 
        Nullable<Guid> CustomerId { get; set; }
        string PaymentNumber { get; set; }
        Nullable<int> DateTypeFilter { get; set; }
        Nullable<DateTime> StartDate { get; set; }
        Nullable<DateTime> EndDate { get; set; }
        Nullable<int> Period { get; set; }

        event EventHandler Search;
        event EventHandler Clear;
    }
}
