/*
 * Base class for the insurance company add and edit screens. Its view is the form built by the
 * command's FormBuilder. It keeps one InsuranceCompany record, copies it to and from the view's
 * InsuranceCompanyControl, and loads it by View.UniqueId through the company service.
 * NotifyChanged publishes the record as a RecordChangedEvent<InsuranceCompany>, which
 * ManageInsuranceCompanyPresenter subscribes to. A subclass must assign InsuranceCompany before
 * either copy method runs.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Insurance;

namespace Qualetec.Windows.Presenter.Insurance
{
    using InsuranceCompany = Qualetec.DorlaBex.Service.Common.DTO.InsuranceCompany;

    public abstract class InsuranceCompanyPresenter : ModePresenter<IInsuranceCompanyView>
    {
        private InsuranceCompanyCommandInfo commandInfo;

        /// <summary>
        /// The as cast hands the base null instead of throwing when the built form does not
        /// implement IInsuranceCompanyView.
        /// </summary>
        protected InsuranceCompanyPresenter(Command command, InsuranceCompanyCommandInfo commandInfo)
            : base(command.FormBuilder.Form as IInsuranceCompanyView)
        {
            this.commandInfo = commandInfo;
        }

        protected InsuranceCompany InsuranceCompany { get; set; }

        protected InsuranceCompanyCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        /// <summary>
        /// Writes into the existing record instance, so the object NotifyChanged publishes carries
        /// the edits. This mirrors InitializeInsuranceCompanyData field for field.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            var control = View.InsuranceCompanyControl;
            InsuranceCompany.CompanyCode = control.CompanyCode;
            InsuranceCompany.CompanyName = control.CompanyName;
            InsuranceCompany.PhoneWork = control.PhoneWork;
            InsuranceCompany.Mobile = control.Mobile;
            InsuranceCompany.Fax = control.Fax;
            InsuranceCompany.Email = control.Email;
            InsuranceCompany.Website = control.Website;
            InsuranceCompany.Address = control.Address;
            InsuranceCompany.Discontinued = control.Discontinued;
        }

        protected void InitializeInsuranceCompanyData()
        {
            var control = View.InsuranceCompanyControl;
            control.CompanyCode = InsuranceCompany.CompanyCode;
            control.CompanyName = InsuranceCompany.CompanyName;
            control.PhoneWork = InsuranceCompany.PhoneWork;
            control.Mobile = InsuranceCompany.Mobile;
            control.Fax = InsuranceCompany.Fax;
            control.Email = InsuranceCompany.Email;
            control.Website = InsuranceCompany.Website;
            control.Address = InsuranceCompany.Address;
            control.Discontinued = InsuranceCompany.Discontinued;
        }

        /// <summary>
        /// Returns null after a warning when the call fails, and also returns null when no company
        /// matches.
        /// </summary>
        protected InsuranceCompany GetInsuranceCompany()
        {
            var response = Agent.CompanyService.FindInsuranceCompany(new FindInsuranceCompanyRequest
            {
                InsuranceCompanyId = View.UniqueId
            });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load insurance company");
                return null;
            }
            return response.InsuranceCompanies.FirstOrDefault();
        }

        /// <summary>
        /// The manage list merges the published record when it matches its search criteria, then
        /// selects its row by Id.
        /// </summary>
        protected void NotifyChanged(RecordState recordState)
        {
            ObserverHelper.GetEvent<RecordChangedEvent<InsuranceCompany>>().Publish(
                new RecordChangedEventArgs<InsuranceCompany>(new[] { InsuranceCompany }, recordState));
        }
    }
}
