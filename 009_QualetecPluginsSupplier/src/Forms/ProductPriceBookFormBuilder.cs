/*
 * Builds the price-book search screen. CreateForm makes a new ProductPriceBookForm, keeps it in
 * the inherited Form property and returns that same instance, so each call replaces the earlier
 * form.
 */
namespace Qualetec.Plugins.Supplier.Forms
{
    using Qualetec.Windows.Common.Manager;
    using Qualetec.Windows.Forms;
    using Qualetec.Windows.Interfaces;

    public class ProductPriceBookFormBuilder : AutoFormBuilder
    {
        #region Constructor

        public ProductPriceBookFormBuilder(IFormInformation formInfo)
            : base(formInfo)
        {
        }

        #endregion

        #region Overrides

        protected override QualetecForm CreateForm()
        {
            this.Form = new ProductPriceBookForm();

            return this.Form;
        }

        #endregion
    }
}
