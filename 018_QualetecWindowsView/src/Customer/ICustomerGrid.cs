/*
 * Describes a paged customer grid that starts follow-up actions from the selected customer and can
 * show a total outstanding balance.
 */
namespace Qualetec.Windows.View.Customer
{
    using System;

    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Controls;

    public interface ICustomerGrid : IGridControl<CustomerSummary>, IControlDataBinding, IPagedControl
    {
        /// <summary>
        /// Each action event below pairs with a write-only Allow switch of the matching name
        /// further down.
        /// </summary>
        event EventHandler NewQuote;

        event EventHandler NewInvoice;

        event EventHandler NewWorkOrder;

        event EventHandler NewCreditNote;

        event EventHandler ReceivePayment;

        event EventHandler MergeCustomer;

        CustomerSummary SelectedCustomer { get; }

        bool AllowNewQuote { set; }

        bool AllowNewInvoice { set; }

        bool AllowNewWorkOrder { set; }

        bool AllowNewCreditNote { set; }

        bool AllowReceivePayment { set; }

        bool AllowMergeCustomer { set; }

        /// <summary>
        /// The total is write-only; DisplayTotalOutStanding is set separately to decide whether it
        /// is shown.
        /// </summary>
        decimal TotalOutstandingBalance { set; }

        /// <summary>
        /// Sets the display total out standing.
        /// </summary>
        /// <value><c>true</c> if [display total out standing]; otherwise, <c>false</c>.</value>
        bool DisplayTotalOutStanding { set; }
    }
}
