/*
 * Declares the supplier edit form built from three panels, detail, billing info and finance
 * summary, on the mode, form, suspend, custom handler and data binding contracts.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Supplier
{
    public interface ISupplierView : IModeView,
                                    IView,
                                    IFormHandler,
                                    ISuspendEvents, 
                                    ICustomPropertyHandler,
                                    ICustomActionHandler,
                                    IControlDataBinding
    {
        ISupplierControl Supplier { get; }

        ISupplierBillingInfoControl BillingInfo { get; }

        IFinanceSummaryControl FinanceSummary { get; }

        /// <summary>
        /// ISupplierControl has a setter of the same name, so a form can pass this value on to its
        /// detail panel.
        /// </summary>
        bool AddressRequired { set; }
    }
}
