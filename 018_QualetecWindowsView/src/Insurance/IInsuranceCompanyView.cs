/*
 * Mode-based insurance company form with data binding, exposing the company editing control on top
 * of the shared form and custom contracts.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Insurance
{
    public interface IInsuranceCompanyView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IInsuranceCompanyControl InsuranceCompanyControl { get;}
    }
}
