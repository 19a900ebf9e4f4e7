/*
 * Routes line item commands to a form builder and to presenters, separating text headings from
 * ordinary line items. The builder receives the command's info as LineItemCommandInfo. The add and
 * edit factories branch on its LineItemSubType: a TextHeader gets a presenter built from the whole
 * command, and any other subtype gets one built from the form cast to a line item view.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.LineItem;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.LineItem;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.Manager.LineItem
{
    public class LineItemManager : AutoManager, ILineItemManager
    {
        public LineItemManager()
            : base(new LineItemFormHolder())
        {
        }


        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            // The command must be supplied here, because its CommandInfo is read directly and
            // handed to the builder.
            return new LineItemFormBuilder(formInfo, (command.CommandInfo as LineItemCommandInfo));
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // The subtype is read straight from the cast result, so the info passed in must be a
            // LineItemCommandInfo.
            if ((commandInfo as LineItemCommandInfo).LineItemSubType == TordeMex.LineItemSubType.TextHeader)
            {
                return new AddTextHeadingPresenter(command);
            }
            else
            {
                // Ordinary line items are added through IAddLineItemView, while editing further
                // down uses ILineItemView.
                return new AddLineItemPresenter(command.FormBuilder.Form as IAddLineItemView,
                        commandInfo as LineItemCommandInfo);
            }
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            // This is the same TextHeader split as the add path: the heading presenter works from
            // the command, and the ordinary editor works from the form cast to ILineItemView.
            if ((commandInfo as LineItemCommandInfo).LineItemSubType == TordeMex.LineItemSubType.TextHeader)
            {
                return new EditTextHeadingLineItemPresenter(command);

            }
            else
            {
                return new EditLineItemPresenter(command.FormBuilder.Form as ILineItemView,
                            commandInfo as LineItemCommandInfo);
            }
        }
    }
}
