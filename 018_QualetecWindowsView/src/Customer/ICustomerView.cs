/*
 * Describes a mode-aware customer form assembled from the customer editor, billing info, finance
 * summary and contact method controls.
 */
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.Customer
{
    public interface ICustomerView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        ICustomerControl Customer { get; }

        IBillingInfoControl BillingInfo { get; }

        IFinanceSummaryControl FinanceSummary { get; }

        IContactMethodControl ContactMethod { get; }

        /// <summary>
        /// This view-level AddressRequired sits beside the write-only flag of the same name on the
        /// customer editor.
        /// </summary>
        bool AddressRequired { set; }
    }
}
