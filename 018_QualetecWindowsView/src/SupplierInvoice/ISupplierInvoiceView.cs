/*
 * Declares the supplier invoice edit form around one ISupplierInvoiceControl, adding void, pay,
 * create credit and receive payment events.
 */
using System;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.SupplierInvoice
{
    public interface ISupplierInvoiceView : IModeView,
                                            IView, 
                                            IFormHandler, 
                                            ISuspendEvents, 
                                            ICustomPropertyHandler,
                                            ICustomActionHandler,
                                            IControlDataBinding
    { 
        event EventHandler Void;

        event EventHandler Pay;

        event EventHandler CreateCredit;

        event EventHandler ReceivePayment;

        ISupplierInvoiceControl SupplierInvoice { get; }

        /// <summary>
        /// Credit note and receive payment each have an Allow and a Display switch, pay has only
        /// Allow, and void has neither.
        /// </summary>
        bool AllowCreateCreditNote { set; }

        bool AllowPayPurchaseInvoice { set; }

        bool AllowReceivePayment { set; }

        bool DisplayCreateCreditNote { set; }

        bool DisplayReceivePayment { set; }

        bool AllowModifyField { set; }
    }
}
