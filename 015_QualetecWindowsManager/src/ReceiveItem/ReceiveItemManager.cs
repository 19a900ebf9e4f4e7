/*
 * Connects the Receive Item form to the AutoManager pipeline. The constructor hands over a
 * ReceiveItemFormHolder, and CreateFormBuilder supplies the builder for a given form description.
 * The edit presenter is then made from the form that builder produced. Only the edit path is
 * overridden here.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.PurchaseOrder;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.PurchaseOrder;
using Qualetec.Windows.View.PurchaseOrder;
using Qualetec.Windows.View.ReceivePayment;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.ReceiveItem
{
    public class ReceiveItemManager : AutoManager, IReceiveItemManager
    {

        public ReceiveItemManager() : 
            base(new ReceiveItemFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new ReceiveItemFormBuilder(formInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            // Delegates with a null command info, so the presenter receives no
            // ReceiveItemCommandInfo.
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            // Both as casts give null instead of throwing when the form or the info has a
            // different type.
            return new ReceiveItemPresenter(command.FormBuilder.Form as IReceiveItemView, 
                commandInfo as ReceiveItemCommandInfo);
        }
    }
}
