/*
 * Describes a mode-aware company form built from a details editor and a separate logo control,
 * each exposed as a get-only property.
 */
namespace Qualetec.Windows.View.Company
{
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface ICompanyView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        ICompanyControl Company { get; }

        ICompanyLogoControl CompanyLogo { get; }
    }
}
