/*
 * Connects the Supplier form to AutoManager. SupplierFormHolder gates add, edit and delete by
 * privilege, and SupplierFormBuilder builds the form. The presenter factories read
 * command.FormBuilder.Form and cast it to the supplier or find-supplier view.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Supplier;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Supplier;
using Qualetec.Windows.View.Supplier;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Supplier
{
    public class SupplierManager : AutoManager, ISupplierManager
    {
        public SupplierManager()
            : base(new SupplierFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new SupplierFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            // Forwards null, so the add presenter gets a null SupplierCommandInfo; the edit
            // overload below does the same.
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // Add and edit both pass the info on as SupplierCommandInfo, and an info of another
            // type arrives as null.
            return new AddSupplierPresenter(command.FormBuilder.Form as ISupplierView, commandInfo as SupplierCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditSupplierPresenter(command.FormBuilder.Form as ISupplierView, commandInfo as SupplierCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // Unlike add and edit, search ignores the command info and takes only the find view.
            return new FindSupplierPresenter(command.FormBuilder.Form as IFindSupplierView);
        }

    }
}
