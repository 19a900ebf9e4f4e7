/*
 * Add/edit company.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Company.Controls;
using Qualetec.Windows.View.Company;

namespace Qualetec.Windows.Presentation.Company.Forms
{
    /// <summary>
    /// Ties the form to CompanyFormBuilder and gives it the title "Company".
    /// </summary>
    [AutoFormSettings(Title = "Company", FormBuilder = typeof(CompanyFormBuilder))]
    public class CompanyForm : ModeForm, ICompanyView
    {
        private readonly CompanyControl _company;
        private readonly CompanyLogoControl _companyLogo;

        public CompanyForm()
        {
            // The details part is created before the logo part. The fields keep the concrete
            // controls so that the properties below can hand them out through their view
            // interfaces.
            _company = Part("Company", new CompanyControl());
            _companyLogo = Part("Logo", new CompanyLogoControl());
        }

        public ICompanyControl Company { get { return _company; } }
        public ICompanyLogoControl CompanyLogo { get { return _companyLogo; } }

        /// <summary>
        /// The company details control's own Setup runs before the base class prepares the view.
        /// </summary>
        public override void PrepareView()
        {
            _company.Setup();
            base.PrepareView();
        }
    }
}
