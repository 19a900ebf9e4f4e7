/*
 * Insurance company search form that pairs the criteria control with the results grid; AllowEdit
 * and AllowDelete are write-only, so callers cannot read their current state here.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Insurance
{
    public interface IFindInsuranceCompanyView : ISearchView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        IFindInsuranceCompanyControl FindInsuranceCompany { get;}
        IInsuranceCompanyGrid InsuranceCompanyGrid { get; }
        bool AllowEdit { set; }
        bool AllowDelete { set; }    
    }
}
