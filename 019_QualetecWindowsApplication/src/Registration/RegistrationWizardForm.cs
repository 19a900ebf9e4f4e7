/*
 * Shows a company's name, email, GST number and company number for editing. On Finish the edits
 * are written into CompanyInfo and sent to the company service. A successful update sets the
 * dialog result to OK; a failure shows the service's message and the form stays open. Setup must
 * run before Finish, because Finish writes into CompanyInfo without checking it for null.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.Windows.Application.Registration
{
    /// <summary>
    /// Registers the company's details on a newly activated company server.
    /// </summary>
    public partial class RegistrationWizardForm : Form
    {
        public RegistrationWizardForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The company being registered; null when the server holds none yet.
        /// </summary>
        public Company CompanyInfo { get; set; }

        /// <summary>
        /// Shows the company's current details.
        /// </summary>
        public void Setup()
        {
            // A null CompanyInfo is replaced with a new Company, so the caller can read the
            // entered details back from this property afterwards.
            if (CompanyInfo == null)
            {
                CompanyInfo = new Company();
            }

            txtCompanyName.Text = CompanyInfo.CompanyName;
            txtEmailAddress.Text = CompanyInfo.EmailAddress;
            txtGstRegNumber.Text = CompanyInfo.GstRegNumber;
            txtCompanyRegNumber.Text = CompanyInfo.CompanyRegNumber;
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            CompanyInfo.CompanyName = txtCompanyName.Text;
            CompanyInfo.EmailAddress = txtEmailAddress.Text;
            CompanyInfo.GstRegNumber = txtGstRegNumber.Text;
            CompanyInfo.CompanyRegNumber = txtCompanyRegNumber.Text;

            var response = Agent.CompanyService.UpdateCompany(new UpdateCompanyRequest() { CompanyInfo = CompanyInfo });
            if (response.Success)
            {
                // When the form is shown with ShowDialog, this closes it and returns OK. The
                // Cancel button closes it with Cancel, and nothing is sent.
                DialogResult = DialogResult.OK;
            }
            else
            {
                ApplicationManager.MessageShowWarning(response.Message, "Registration");
            }
        }
    }
}
