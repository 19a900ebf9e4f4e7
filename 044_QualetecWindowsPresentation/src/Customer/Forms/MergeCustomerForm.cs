/*
 * Merges one customer into another. Commit asks for confirmation, has the service merge them, and
 * tells the open screens that the merged-from customer is gone.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Presentation.Customer.Controls;

namespace Qualetec.Windows.Presentation.Customer.Forms
{
    using Customer = Qualetec.DorlaBex.Service.Common.DTO.Customer;

    public partial class MergeCustomerForm : QualetecFormMode
    {
        public MergeCustomerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives callers the designer-built merge control, which holds the from and to customer
        /// ids.
        /// </summary>
        public MergeCustomerControl CustomerControl
        {
            get { return mergeCustomerControl; }
        }

        /// <summary>
        /// Relabels the commit button to Merge and loads the customer lists before the base
        /// preparation runs.
        /// </summary>
        public override void PrepareView()
        {
            CommitButton.Text = "&Merge";
            mergeCustomerControl.LoadCustomers();
            base.PrepareView();
        }

        /// <summary>
        /// The merged-from customer is read before MergeCustomer is called. As a result, the record
        /// published as Deleted is its state from before the merge.
        /// </summary>
        public override void NotifyCommit()
        {
            // Guid.Empty means no target customer is picked; the method returns and the form stays
            // open.
            if (CustomerControl.CustomerToMergeToId == Guid.Empty)
            {
                ApplicationManager.MessageShowWarning("Please select the customer to merge into.", Title);
                return;
            }
            // Answering No leaves everything unchanged and the form open.
            if (ApplicationManager.MessageShowYesNo("Are you sure you want to merge these customers?", Title) == DialogResult.No)
                return;

            // The Customers list from this lookup is what the Deleted notice carries.
            var merged = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerId = CustomerControl.CustomerToMergeFromId }).Customers;
            var response = Agent.AccountReceivableService.MergeCustomer(new MergeCustomerRequest
            {
                CustomerFromId = CustomerControl.CustomerToMergeFromId,
                CustomerToId = CustomerControl.CustomerToMergeToId
            });
            // On failure the service's message is shown and DialogResult is left unset, so the
            // dialog stays open for another try.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to merge customers");
                return;
            }
            // Screens subscribed to customer changes are told that the merged-from customer is
            // Deleted. The merged-into customer gets no notice here.
            ObserverHelper.GetEvent<RecordChangedEvent<Customer>>().Publish(
                new RecordChangedEventArgs<Customer>(merged, RecordState.Deleted));
            // Setting DialogResult closes a modally shown dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
