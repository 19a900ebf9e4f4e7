/*
 * Shows the customer form for a new record, with primary-contact editing turned off (the customer
 * has no contacts yet). It sends the customer to the accounts-receivable service as a one-item add
 * request; on success the service's copy replaces the local one, so its Id goes to Executed
 * listeners and a New-record change notice.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presenter.Customer
{
    using Customer = Qualetec.DorlaBex.Service.Common.DTO.Customer;

    public class AddCustomerPresenter : CustomerPresenter
    {
        public AddCustomerPresenter(ICustomerView view, CustomerCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        public override event ExecuteItemHandler Executed;

        public override void PreparePresenter()
        {
            View.Customer.AllowEditPrimaryContact = false;
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            Customer = (Customer)Customer.CreateNew();
            if (CommandInfo != null && !string.IsNullOrEmpty(CommandInfo.CustomerName))
                Customer.CustomerName = CommandInfo.CustomerName;
            View.BeginDataBinding();
            base.InitializeData();
            InitializeCustomer();
            SetTitle();
            View.EndDataBinding();
            View.Customer.InitialFocus();
        }

        protected override bool Execute()
        {
            var response = Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { Customer } });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add customer");
            }
            else
            {
                Customer = response.AddedCustomers.FirstOrDefault();
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(Customer.Id);
            }
            NotifyChanged(RecordState.New);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Customer";
        }
    }
}
