/*
 * Add/edit insurance company.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Insurance.Controls;
using Qualetec.Windows.View.Insurance;

namespace Qualetec.Windows.Presentation.Insurance.Forms
{
    /// <summary>
    /// The attribute names InsuranceFormBuilder, which builds this form only when neither the form
    /// type nor the mode is Search or Select.
    /// </summary>
    [AutoFormSettings(Title = "Insurance Company", FormBuilder = typeof(InsuranceFormBuilder))]
    public class InsuranceCompanyForm : ModeForm, IInsuranceCompanyView
    {
        private readonly InsuranceCompanyControl _insuranceCompanyControl;

        public InsuranceCompanyForm()
        {
            _insuranceCompanyControl = Part("Insurance company", new InsuranceCompanyControl());
        }

        public IInsuranceCompanyControl InsuranceCompanyControl { get { return _insuranceCompanyControl; } }

        /// <summary>
        /// The control's Setup runs before the base ModeForm preparation, so the address box is
        /// ready by the time the base class works with the view.
        /// </summary>
        public override void PrepareView()
        {
            _insuranceCompanyControl.Setup();
            base.PrepareView();
        }
    }
}
