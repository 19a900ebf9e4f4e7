/*
 * Names the customer to merge from and lets the user pick the customer to merge into, out of the
 * other customers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.Windows.Presentation.Customer.Controls
{
    public partial class MergeCustomerControl : UserControl
    {
        /// <summary>
        /// Builds the designer layout: a read-only box for the customer to merge from and a
        /// drop-down of customers to merge into.
        /// </summary>
        public MergeCustomerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before LoadCustomers, which uses it both to name that customer and to leave
        /// it out of the choices.
        /// </summary>
        public Guid CustomerToMergeFromId { get; set; }

        public Guid CustomerToMergeToId
        {
            // Unboxes the selection to a nullable Guid; when nothing is selected the result is
            // Guid.Empty.
            get { return (Guid?)cboCustomerTo.SelectedValue ?? Guid.Empty; }
        }

        /// <summary>
        /// One fetch serves both the merge-from name and the merge-into list. On failure a warning
        /// is shown and both are left unchanged.
        /// </summary>
        public void LoadCustomers()
        {
            var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest());
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load customers");
                return;
            }
            // If the id is not among the results, the merge-from box is left empty.
            var from = response.Customers.FirstOrDefault(c => c.Id == CustomerToMergeFromId);
            txtCustomerFrom.Text = from == null ? string.Empty : from.CustomerName;
            // The merge-from customer is excluded, so a customer cannot be merged into itself.
            cboCustomerTo.DataSource = response.Customers.Where(c => c.Id != CustomerToMergeFromId).ToArray();
            // Starts with no selection, so CustomerToMergeToId stays Guid.Empty until the user
            // picks a customer.
            cboCustomerTo.SelectedIndex = -1;
        }
    }
}
