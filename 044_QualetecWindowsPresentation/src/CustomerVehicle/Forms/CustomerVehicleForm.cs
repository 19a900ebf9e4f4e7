/*
 * Dialog that asks for a customer and vehicle (to link a cash invoice to, or to create a document
 * from a template). Commit closes it with OK once a customer is picked.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Forms;
using Qualetec.Windows.View.CustomerVehicle;

namespace Qualetec.Windows.Presentation.CustomerVehicle.Forms
{
    public partial class CustomerVehicleForm : QualetecFormMode, ICustomerVehicleView
    {
        public CustomerVehicleForm()
        {
            InitializeComponent();
        }

        public ICustomerVehicleControl CustomerVehicle
        {
            get { return customerVehicleControl; }
        }

        public override void PrepareView()
        {
            CommitButton.Text = "&OK";
            customerVehicleControl.LoadCustomers();
            base.PrepareView();
        }

        public override void NotifyCommit()
        {
            if (CustomerVehicle.CustomerId == Guid.Empty)
            {
                ApplicationManager.MessageShowWarning("Please select a customer.", Title);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
