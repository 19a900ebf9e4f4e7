/*
 * Creates a new insurance company record. When saving, a new DTO is created before the base
 * processing runs, and Execute sends it to the company service's add call. On success, the record
 * returned by the service replaces the local one, so OnSaved can pass its Id to Executed
 * subscribers and announce the record as Added. On failure, a warning shows the service's message.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Presenter.Insurance
{
    public class AddInsuranceCompanyPresenter : InsuranceCompanyPresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddInsuranceCompanyPresenter(
            Command command,
            InsuranceCompanyCommandInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Focus moves to the company control only after base initialisation has run.
            View.InsuranceCompanyControl.InitialFocus();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Each save gets a new DTO before the base step runs, so a prior attempt's instance is
            // not reused.
            this.InsuranceCompany = Qualetec.DorlaBex.Service.Common.DTO.InsuranceCompany.Create();
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            var response = Qualetec.DorlaBex.Proxy.Agent.CompanyService.AddInsuranceCompany(new Qualetec.DorlaBex.Service.Common.Request.AddInsuranceCompanyRequest
                {
                    InsuranceCompany = InsuranceCompany
                });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(
                    response.Message,
                    string.Format("Unable to save {0}", "Example Motors"));
                
            }
            else
            {
                // Keeps the service's returned record, which is where the Id that OnSaved reports
                // comes from; on failure the local DTO stays as it was sent.
                InsuranceCompany = response.InsuranceCompany;
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            // Subscribers get the Id first, and then NotifyChanged broadcasts the record as Added.
            if (Executed != null)
                Executed(this.InsuranceCompany.Id);
            NotifyChanged(Qualetec.Observer.RecordState.Added);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Insurance Company";
        }
    }
}
