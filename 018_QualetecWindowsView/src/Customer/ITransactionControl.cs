/*
 * Describes a customer-scoped control that groups that customer's quote, work order and invoice
 * grids under one customer id.
 */
namespace Qualetec.Windows.View.Customer
{
    using System;

    using Qualetec.Windows.View.Invoice;
    using Qualetec.Windows.View.Quote;
    using Qualetec.Windows.View.WorkOrder;

    public interface ITransactionControl
    {
        Guid CustomerId { get; }

        IQuoteGrid Quote { get; }

        IWorkOrderGrid WorkOrder { get; }

        IInvoiceGrid Invoice { get; }
    }
}
