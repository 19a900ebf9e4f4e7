/*
 * Describes the customer search form that hosts a search control and a customer grid. It raises
 * follow-up action events and takes write-only permissions and display switches for its buttons.
 */
using System;

using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.Customer
{
    public interface IFindCustomerView : ISearchView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        /// <summary>
        /// These six events share their names with the action events on ICustomerGrid.
        /// </summary>
        event EventHandler NewQuote;

        event EventHandler NewInvoice;

        event EventHandler NewWorkOrder;

        event EventHandler NewCreditNote;

        event EventHandler ReceivePayment;

        event EventHandler MergeCustomer;

        /// <summary>
        /// Sets allow edit
        /// </summary>
        bool AllowEdit { set; }

        /// <summary>
        /// Sets allow delete
        /// </summary>
        bool AllowDelete { set; }
        
        bool AllowNewQuote { set; }

        bool AllowNewInvoice { set; }

        bool AllowNewWorkOrder { set; }

        bool AllowNewCreditNote { set; }

        bool AllowReceivePayment { set; }

        /// <summary>
        /// AllowMergeCustomr is the switch matching the MergeCustomer event above.
        /// </summary>
        bool AllowMergeCustomr { set; }

        ISearchCustomerControl SearchCustomer { get; }

        ICustomerGrid CustomerGrid { get; }

        /// <summary>
        /// The Display switches are set independently of the Allow switches.
        /// </summary>
        bool DisplaySelect { set; }

        bool DisplayEdit { set; }

        bool DisplayDelete { set; }

        bool AllowSelect { set; }

        bool AllowAcceptButton { set; }
    }
}
