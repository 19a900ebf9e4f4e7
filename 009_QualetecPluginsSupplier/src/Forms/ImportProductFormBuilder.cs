/*
 * Builds the product import window: CreateForm creates a ProductImportForm, lets the caller set
 * its position, and locks it at its designed size with no minimize or maximize box.
 */
namespace Qualetec.Plugins.Supplier.Forms
{
    using System.Windows.Forms;

    using Qualetec.Windows.Common.Manager;
    using Qualetec.Windows.Forms;
    using Qualetec.Windows.Interfaces;

    public class ImportProductFormBuilder : AutoFormBuilder
    {
        #region Constructor

        public ImportProductFormBuilder(IFormInformation formInfo)
            : base(formInfo)
        {
        }

        #endregion

        #region Overrides

        protected override QualetecForm CreateForm()
        {
            this.Form = new ProductImportForm();

            this.Form.StartPosition = FormStartPosition.Manual;

            // Setting both limits to the current size stops the user from resizing the form.
            this.Form.MinimumSize = this.Form.Size;
            this.Form.MaximumSize = this.Form.Size;

            this.Form.MinimizeBox = false;
            this.Form.MaximizeBox = false;

            return this.Form;
        }

        #endregion
    }
}
