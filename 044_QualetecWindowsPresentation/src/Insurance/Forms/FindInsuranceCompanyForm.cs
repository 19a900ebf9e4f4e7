/*
 * Find insurance companies.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Insurance.Controls;
using Qualetec.Windows.View.Insurance;

namespace Qualetec.Windows.Presentation.Insurance.Forms
{
    public class FindInsuranceCompanyForm : SearchForm, IFindInsuranceCompanyView
    {
        private readonly FindInsuranceCompanyControl _search = new FindInsuranceCompanyControl();
        private readonly InsuranceCompanyGrid _grid = new InsuranceCompanyGrid();

        public FindInsuranceCompanyForm()
        {
            // Arrange places the criteria control and the result grid together, and these same two
            // instances are exposed through the view properties below.
            Arrange(_search, _grid);
        }

        public IFindInsuranceCompanyControl FindInsuranceCompany { get { return _search; } }
        public IInsuranceCompanyGrid InsuranceCompanyGrid { get { return _grid; } }
        /// <summary>
        /// AllowEdit and AllowDelete are write-only and pass the permission straight on to the
        /// grid; the form keeps no copy.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
    }
}
