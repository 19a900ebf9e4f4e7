/*
 * Wires the work order form into AutoManager. The constructor supplies a WorkOrderFormHolder,
 * whose add, edit and delete checks require work-order privileges. CreateFormBuilder returns a
 * WorkOrderFormBuilder, and the presenter factories wrap the builder's form in add, edit and
 * search presenters. The one-argument add and edit factories forward to their two-argument
 * overloads with a null command info.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Manager.Contracts;

using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Presentation.WorkOrder;
using Qualetec.Windows.View.WorkOrder;
using Qualetec.Windows.Presenter.WorkOrder;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Manager.WorkOrder
{
    public class WorkOrderManager : AutoManager, IWorkOrderManager
    {

        public WorkOrderManager()
            : base(new WorkOrderFormHolder())
        {
        }

        #region Create FormBuilder / Presenters


        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new WorkOrderFormBuilder(formInfo);
        }

        #region Create Add Presenter

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            return new AddWorkOrderPresenter(command.FormBuilder.Form as IWorkOrderView, commandInfo as WorkOrderCommandInfo);
        }

        #endregion

        #region Create Edit Presenter

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditWorkOrderPresenter(command.FormBuilder.Form as IWorkOrderView, commandInfo as WorkOrderCommandInfo);
        }

        #endregion

        #region Create Search Presenter

        /// <summary>
        /// Search casts the form to IManageWorkOrderView rather than IWorkOrderView. If the builder
        /// produced a form of another type, the as cast yields null instead of throwing.
        /// </summary>
        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return new SearchWorkOrderPresenter(command.FormBuilder.Form as IManageWorkOrderView, commandInfo as WorkOrderCommandInfo);
        }

        /// <summary>
        /// Declared without override, so this adds a factory beyond those of the base. Unlike the
        /// other factories, it hands the whole command, not its form, to
        /// SearchWorkOrderStatusPresenter.
        /// </summary>
        public IPresenter CreateSearchWorkOrderStatusPresenter(Command command, ICommandInfo commandInfo)
        {
            return new SearchWorkOrderStatusPresenter(command, commandInfo as WorkOrderCommandInfo);
        }

        #endregion
        #endregion

    }
}
