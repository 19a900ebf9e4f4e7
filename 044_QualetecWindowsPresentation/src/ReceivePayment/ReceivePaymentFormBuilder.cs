/*
 * Builder of the receive payment screens: the find form when searching, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.ReceivePayment.Forms;

namespace Qualetec.Windows.Presentation.ReceivePayment
{
    /// <summary>
    /// Chooses between the find and add/edit payment forms from the form information.
    /// </summary>
    public class ReceivePaymentFormBuilder : AutoFormBuilder
    {
        public ReceivePaymentFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // Either the type or the mode being Search or Select picks ReceivedPaymentForm. For
            // example, an add type in Search mode still gets the find form.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new ReceivedPaymentForm();
            else
                Form = new ReceivePaymentForm();
            // The form is stored in Form and returned, so the builder and its caller hold the same
            // instance.
            return Form;
        }
    }
}
