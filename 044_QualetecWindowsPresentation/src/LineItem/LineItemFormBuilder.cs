/*
 * Builder of the line item screens: the text heading form for a text heading, else the
 * product-picking form when adding and the line item form when editing.
 */
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.LineItem.Forms;

namespace Qualetec.Windows.Presentation.LineItem
{
    public class LineItemFormBuilder : AutoFormBuilder
    {
        private readonly LineItemCommandInfo _commandInfo;

        public LineItemFormBuilder(IFormInformation formInfo, LineItemCommandInfo commandInfo) : base(formInfo)
        {
            _commandInfo = commandInfo;
        }

        protected override QualetecForm CreateForm()
        {
            if (_commandInfo != null && _commandInfo.LineItemSubType == TordeMex.LineItemSubType.TextHeader)
                Form = new TextHeadingForm();
            else if (FormInformation.FormMode == FormMode.Add)
                Form = new AddLineItemForm();
            else
                Form = new LineItemForm();
            return Form;
        }
    }
}
