/*
 * A grid of insurance companies that exposes the currently selected row.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Insurance
{
    public interface IInsuranceCompanyGrid : IGridControl<InsuranceCompany>
    {
        InsuranceCompany SelectedInsuranceCompany { get; }
    }
}
