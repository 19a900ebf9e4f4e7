/*
 * Turns the customer search screen into a picker. It hides edit and delete, shows a select button,
 * and disables every document-creation action, both during preparation and again after each
 * customer load. Pressing the primary button stores the selected customer's Id in the
 * SelectCommand and then hands control to the base back-button handling.
 */
#region using

using System;
using System.Linq;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.View.Customer;

#endregion

namespace Qualetec.Windows.Presenter.Customer
{
    public class SelectCustomerPresenter : FindCustomerPresenter
    {
        private SelectCommand<Guid?> command;

        /// <summary>
        /// The view is taken from the command's form builder. The command must be a
        /// SelectCommand&lt;Guid?&gt;, because otherwise the cast yields null and the selection has
        /// nowhere to store its result.
        /// </summary>
        public SelectCustomerPresenter(Command command, CustomerCommandInfo commandInfo)
            : base(command.FormBuilder.Form as IFindCustomerView, commandInfo)
        {
            this.command = command as SelectCommand<Guid?>;
        }

        public override void PreparePresenter()
        {
            base.PreparePresenter();
            ViewTextHeaderName = "Select a customer";
            View.DisplayEdit = false;
            View.DisplayDelete = false;
            View.DisplaySelect = true;
            // Select stays disabled until OnCustomerLoadCompleted finds at least one customer.
            View.AllowSelect = false;

            View.AllowAcceptButton = false;
            View.AllowNewCreditNote = false;
            View.AllowNewInvoice = false;
            View.AllowNewQuote = false;
            View.AllowNewWorkOrder = false;
            View.AllowReceivePayment = false;

            View.SearchCustomer.CustomerFocus();
        }

        protected override void OnCustomerLoadCompleted()
        {
            // The base handler runs first, so the flags set below take effect after whatever it
            // sets.
            base.OnCustomerLoadCompleted();
            var hasCustomers = Customers.Any();
            View.AllowSelect = hasCustomers;
            View.AllowEdit = false;
            View.AllowDelete = false;

            View.AllowNewCreditNote = false;
            View.AllowNewInvoice = false;
            View.AllowNewQuote = false;
            View.AllowNewWorkOrder = false;
            View.AllowReceivePayment = false;
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            if (buttonType == ButtonType.PRIMARY_BUTTON_CLICKED)
            {
                OnSelecteCustomer();
                return;
            }
            base.OnButtonClick(sender, buttonType);
        }

        private void OnSelecteCustomer()
        {
            var customer = View.CustomerGrid.SelectedCustomer;
            command.SelectedValue = customer.Id;
            // Once the Id is stored, this reuses the base back-button behaviour to finish the
            // selection.
            base.OnButtonClick(this, ButtonType.BACK_BUTTON_CLICKED);
        }
    }
}
