/*
 * The insurance company list.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Insurance;

namespace Qualetec.Windows.Presentation.Insurance.Controls
{
    public class InsuranceCompanyGrid : GridControl<InsuranceCompany>, IInsuranceCompanyGrid
    {
        /// <summary>
        /// Returns the base grid's Selected row under a company-specific name, so its value when no
        /// row is selected is whatever Selected gives.
        /// </summary>
        public InsuranceCompany SelectedInsuranceCompany { get { return Selected; } }
    }
}
