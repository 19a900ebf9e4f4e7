/*
 * Declares the supplier search form with a criteria control, a paged supplier grid, edit and
 * delete switches, and four actions, new order, new supplier invoice, new credit note and pay
 * purchase invoice, each with its own event and setter-only switch.
 */
using System;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Supplier
{
    public interface IFindSupplierView : ISearchView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        event EventHandler NewOrder;

        event EventHandler NewSupplierInvoice;

        /// <summary>
        /// The supplier grid names this action NewCreditInvoice, so code connecting the two has to
        /// map the differing names.
        /// </summary>
        event EventHandler NewCreditNote;

        event EventHandler PayPurchaseInvoice;

        bool AllowEdit { set; }

        bool AllowDelete { set; }

        ISearchSupplierControl SearchSupplier { get; }

        ISupplierGrid SupplierGrid { get; }

        bool AllowNewOrder { set; }

        bool AllowNewSupplierInvoice { set; }

        bool AllowNewCreditNote { set; }

        bool AllowPayPurchaseInvoice { set; }
    }
}
