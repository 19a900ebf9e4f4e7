/*
 * Declares the supplier invoice search form holding the criteria control and the paged invoice
 * grid, with edit and delete switches and three actions, pay purchase invoice, create credit note
 * and receive payment, each with a matching event and setter-only switch.
 */
using System;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.SupplierInvoice
{
    public interface IFindSupplierInvoiceView : ISearchView, 
                                                IView,
                                                IFormHandler, 
                                                ISuspendEvents, 
                                                ICustomPropertyHandler,
                                                ICustomActionHandler
    {
        /// <summary>
        /// These three events share their names and EventHandler type with the invoice grid's
        /// events, so a view can relay the grid's events one to one.
        /// </summary>
        event EventHandler PayPurchaseInvoice;

        event EventHandler CreateCreditNote;

        event EventHandler ReceivePayment;

        bool AllowEdit { set; }

        bool AllowDelete { set; }

        IFindSupplierInvoiceControl FindSupplierInvoice { get; }

        ISupplierInvoiceGrid SupplierInvoiceGrid { get; }

        bool AllowPayPurchaseInvoice { set; }

        bool AllowCreateCreditNote { set; }

        bool AllowReceivePayment { set; }
    }
}
