/*
 * Connects the customer screens to AutoManager. The constructor supplies a CustomerFormHolder and
 * form building yields a CustomerFormBuilder. The presenter factories map add and edit to
 * presenters over an ICustomerView, search to one over an IFindCustomerView, and select to
 * SelectCustomerPresenter. Select runs a selection command through the base Execute and returns
 * the value the command carries.
 */
using System;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presentation.Customer;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter.Customer;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Customer;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;

namespace Qualetec.Windows.Manager.Customer
{
    public class CustomerManager : AutoManager, ICustomerManager
    {
        public CustomerManager()
            : base(new CustomerFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new CustomerFormBuilder(formInfo);
        }
        public Nullable<Guid> Select(SelectCommand<Nullable<Guid>> command)
        {
            // Execute must run before SelectedValue is read. The result is whatever the command
            // holds after execution, and the Nullable type lets that be null.
            base.Execute(command);

            return command.SelectedValue;
        }
        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command)
        {
            // The one-argument overload passes a null info, which reaches AddCustomerPresenter as
            // a null CustomerCommandInfo.
            return CreateAddPresenter(command, null);
        }
        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new AddCustomerPresenter(command.FormBuilder.Form as ICustomerView, commandInfo as CustomerCommandInfo );
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command)
        {
            return CreateEditPresenter(command, null);
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new EditCustomerPresenter(command.FormBuilder.Form as ICustomerView, commandInfo as CustomerCommandInfo);
        }
        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The search presenter needs the form as an IFindCustomerView, a different view type
            // from the add and edit presenters. A mismatch arrives as null.
            return new FindCustomerPresenter(command.FormBuilder.Form as IFindCustomerView, commandInfo as CustomerCommandInfo );
        }
        public override Presenter.IPresenter CreateSelectPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The select presenter takes the command itself rather than the built form, unlike the
            // add, edit and search presenters above.
            return new SelectCustomerPresenter(command, commandInfo as CustomerCommandInfo);
        }
    }
}
