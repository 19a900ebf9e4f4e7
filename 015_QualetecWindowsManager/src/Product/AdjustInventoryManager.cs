/*
 * Wires the inventory adjustment screen into the shared manager base. The constructor hands a new
 * AdjustInventoryFormHolder to the base, CreateFormBuilder always returns an
 * InventoryAdjustmentFormBuilder, and the only presenter created here is an
 * AdjustInventoryPresenter for edits. Add and search presenter creation are not overridden.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presentation.Product;
using Qualetec.Windows.Presenter.Product;

namespace Qualetec.Windows.Manager.Product
{
    public class AdjustInventoryManager : AutoManager, Contracts.IAdjustInventoryManager
    {
        public AdjustInventoryManager() : base(new AdjustInventoryFormHolder())
        {
            
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new InventoryAdjustmentFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateEditPresenter(Command command)
        {
            // The one-argument overload forwards null as the command info, so callers without
            // extra context reach the same presenter.
            return CreateEditPresenter(command, null);
        }

        public override Presenter.IPresenter CreateEditPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new AdjustInventoryPresenter(command, commandInfo);
        }
    }
}
