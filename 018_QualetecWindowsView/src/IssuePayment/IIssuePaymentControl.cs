/*
 * Payment entry control: entity id, amount, method, reference, date and memo are marked as non-key
 * data fields. The entity balance and both captions are write-only display values. EntityType can
 * be read and written but carries no data-field attribute, and a Disposed event is exposed.
 */
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.IssuePayment
{
    public interface IIssuePaymentControl
    {
        [DataObjectField(false)]
        Guid EntityId { get; set; }
        [DataObjectField(false)]
        decimal Amount { get; set; }
        [DataObjectField(false)]
        int PaymentMethodId { get; set; }
        decimal EntityBalance { set; }
        [DataObjectField(false)]
        string Reference { get; set; }
        [DataObjectField(false)]
        DateTime PaymentDate { get; set; }
        [DataObjectField(false)]
        string Memo { get; set; }
        TordeMex.EntityType EntityType { get; set; }
        string EntityBalanceCaption { set; }
        string PayeePayerCaption { set; }
        event EventHandler Disposed;
        void InitialFocus();
    }
}
