/*
 * Binds the purchase order screens to the shared manager base. The constructor registers a
 * PurchaseOrderFormHolder, CreateFormBuilder always returns a PurchaseOrderFormBuilder, and the
 * search, add and edit factories each build a presenter from the form held by command.FormBuilder
 * plus the command info. Each factory casts the form to the view interface it expects and the info
 * to PurchaseOrderCommandInfo with as, so a mismatched or absent value reaches the presenter as
 * null instead of throwing.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presenter.PurchaseOrder;
using Qualetec.Windows.View.PurchaseOrder;
using CommonCommandInfos = Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.PurchaseOrder
{
    public class PurchaseOrderManager : AutoManager, Contracts.IPurchaseOrderManager
    {
        public PurchaseOrderManager() : base(new PurchaseOrderFormHolder())
        {
        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new Qualetec.Windows.Presentation.PurchaseOrder.PurchaseOrderFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // command.FormBuilder must already be set, since its Form is read directly. Search
            // uses the find view, while add and edit share IPurchaseOrderView.
            return new ManagePurchaseOrderPresenter(command.FormBuilder.Form as IFindPurchaseOrderView, commandInfo as CommonCommandInfos.PurchaseOrderCommandInfo);
        }

        public override Presenter.IPresenter CreateAddPresenter(Command command)
        {
            // Forwards a null command info, and the presenter then receives null for it.
            return CreateAddPresenter(command, null);
        }

        public override Presenter.IPresenter CreateAddPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new AddPurchaseOrderPresenter(command.FormBuilder.Form as IPurchaseOrderView, commandInfo as CommonCommandInfos.PurchaseOrderCommandInfo);
        }

        public override Presenter.IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override Presenter.IPresenter CreateEditPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new EditPurchaseOrderPresenter(command.FormBuilder.Form as IPurchaseOrderView, commandInfo as CommonCommandInfos.PurchaseOrderCommandInfo);
        }
    }
}
