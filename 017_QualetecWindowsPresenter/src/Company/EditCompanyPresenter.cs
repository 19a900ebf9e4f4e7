/*
 * Edits the single company record. InitializeData fetches company information from the company
 * service, copies each field and the logo into the view, and sets the title, while the logo
 * panel's browse and remove events change only the view's logo bytes. ProcessDataTobeSaved copies
 * the view fields back into the cached _company, and Execute sends that same object to
 * UpdateCompany and, on success, stores it as the session's company. The _company field stays null
 * until a successful load, and when loading fails commit is disabled. PreparePresenter attaches
 * the logo handlers before the base preparation runs.
 */
using System.Windows.Forms;

namespace Qualetec.Windows.Presenter.Company
{
    using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
    #region using

    using System;
    using DorlaBex.Proxy;
    using DorlaBex.Service.Common.DTO;
    using DorlaBex.Service.Common.Request;
    using Qualetec.Windows.Common;
    using Qualetec.Windows.Common.CommandInfos;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.View.Company;
    using System.IO;

    #endregion

    public class EditCompanyPresenter : ModePresenter<ICompanyView>
    {
        private CompanyCommandInfo _commandInfo;

        private DorlaBex.Service.Common.DTO.Company _company;

        public EditCompanyPresenter(ICompanyView view, CompanyCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            AddEventHandlers();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // Binding is bracketed by BeginDataBinding and EndDataBinding, and every exit path,
            // including the failure return below, calls EndDataBinding so the view is not left in
            // binding mode.
            View.BeginDataBinding();

            base.InitializeData();

            var response = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());

            _company = response.CompanyInfo;

            // A failed response and a successful response without company data both count as
            // failure, and both leave AllowCommit false.
            if (!response.Success || _company == null)
            {
                ApplicationManager.MessageShowWarning("Unable to load company information", "Edit Company");
                View.AllowCommit = false;
                View.EndDataBinding();
                return;
            }

            SetTitle();

            InitializeCompanyFields();

            // Validate is nullable and a null value counts as false, so validation only runs when
            // it is explicitly requested; AllowCommit then follows the view's validity.
            if (_commandInfo.Validate.GetValueOrDefault())
            {
                View.AllowCommit = View.IsValid();
            }

            View.EndDataBinding();
        }

        private void InitializeCompanyFields()
        {
            View.Company.CompanyName = _company.CompanyName;
            View.Company.Address = _company.Address;
            View.Company.PhoneNumber = _company.PhoneNumber;
            View.Company.Fax = _company.Fax;
            View.Company.EmailAddress = _company.EmailAddress;
            View.Company.GstNumber = _company.GstRegNumber;
            View.Company.CompanyRegNumber = _company.CompanyRegNumber;
            View.Company.TaxType = _company.TaxType;
            View.Company.TaxRate = _company.TaxRate;

            // A null logo leaves whatever logo the view already shows rather than clearing it.
            if (_company.Logo != null)
            {
                View.CompanyLogo.Logo = _company.Logo;
            }
        }

        protected override bool Execute()
        {
            var updateResponse = Agent.CompanyService.UpdateCompany(new UpdateCompanyRequest() { CompanyInfo = _company });

            if (!updateResponse.Success)
            {
                ApplicationManager.MessageShowWarning("", "Unable to save");
                return false;
            }

            // The session's company is replaced only after the update succeeds, so a failed save
            // keeps the previous session data.
            ApplicationSession.Company = _company;

            return true;

        }

        protected override void ProcessDataTobeSaved()
        {
            _company.CompanyName = View.Company.CompanyName;
            _company.Address = View.Company.Address;
            _company.PhoneNumber = View.Company.PhoneNumber;
            _company.Fax = View.Company.Fax;
            _company.EmailAddress = View.Company.EmailAddress;
            _company.GstRegNumber = View.Company.GstNumber;
            _company.CompanyRegNumber = View.Company.CompanyRegNumber;
            _company.TaxType = View.Company.TaxType;
            _company.TaxRate = View.Company.TaxRate;
            // The logo is copied unconditionally, so a logo removed in the view is saved as null.
            _company.Logo = View.CompanyLogo.Logo;
        }

        protected override void SetTitle()
        {
            // Guards against a call before a successful load, when _company is still null.
            if (_company == null) return;
            View.Title = string.Format("Edit Company -- {0}", _company.CompanyName);
        }

        private void AddEventHandlers()
        {
            View.CompanyLogo.RemovePicture += Vehicle_RemovePicture;
            View.CompanyLogo.BrowsePicture += Vehicle_BrowsePicture;
        }

        private void RemoveEventHandlers()
        {
            View.CompanyLogo.RemovePicture -= Vehicle_RemovePicture;
            View.CompanyLogo.BrowsePicture -= Vehicle_BrowsePicture;
        }

        private void Vehicle_BrowsePicture(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Image Files|*.jpg;*.jpeg;*.png";
                openFileDialog.Multiselect = false;
                openFileDialog.Title = "Car Image";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var fileInfo = new FileInfo(openFileDialog.FileName);
                    var fileLength = fileInfo.Length;
                    // Accepts files from 1 byte up to 1,000,000 bytes. The bytes go into the view
                    // only and reach _company when ProcessDataTobeSaved copies them.
                    if (fileLength > 0 && fileLength <= 1000000)
                    {
                        View.CompanyLogo.Logo = File.ReadAllBytes(fileInfo.FullName);
                        return;
                    }


                    // The reported size uses integer division, so for example a 2,500,000-byte
                    // file is shown as 2MB.
                    ApplicationManager.MessageShowWarning(
                        string.Format(
                            "Your image is too large. The current size is {0}MB.\r\n" +
                            "Please reduce your image size by resizing it up to 1MB or 305 x 165."
                            , fileLength / 1000000), "Oversized Image");
                    return;
                }
            }
        }

        private void Vehicle_RemovePicture(object sender, EventArgs e)
        {
            View.CompanyLogo.Logo = null;
        }
    }
}
