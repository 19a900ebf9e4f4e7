/*
 * Builder of the quote screens: the manage form when searching, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Quote.Forms;

namespace Qualetec.Windows.Presentation.Quote
{
    /// <summary>
    /// Chooses which quote form to create from the form information.
    /// </summary>
    public class QuoteFormBuilder : AutoFormBuilder
    {
        public QuoteFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // Either the type or the mode being Search or Select is enough. For example, an add
            // type opened in Select mode still gets ManageQuoteForm.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new ManageQuoteForm();
            else
                Form = new QuoteForm();
            // The form is stored in Form and returned, so the builder and its caller share the
            // same instance.
            return Form;
        }
    }
}
