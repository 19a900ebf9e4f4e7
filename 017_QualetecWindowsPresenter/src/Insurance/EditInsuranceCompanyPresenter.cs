/*
 * Edits an existing insurance company. PreparePresenter loads the record before the base
 * preparation runs. InitializeData then fills the view inside a begin/end data-binding bracket and
 * sets a title that names the company. Execute sends the record to the service's update call and
 * shows a warning if it fails. OnSaved reports the Id and signals Modified.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Presenter.Insurance
{
    public class EditInsuranceCompanyPresenter : InsuranceCompanyPresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditInsuranceCompanyPresenter(
            Command command,
            InsuranceCompanyCommandInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        public override void PreparePresenter()
        {
            // The record is loaded before base preparation, because later steps such as SetTitle
            // read InsuranceCompany.CompanyName; a null record would throw there.
            this.InsuranceCompany = GetInsuranceCompany();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // The finally makes EndDataBinding run even if loading, base initialisation or
            // SetTitle throws, so BeginDataBinding is always matched.
            try
            {
                View.BeginDataBinding();
                InitializeInsuranceCompanyData();
                base.InitializeData();
                SetTitle();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            var response = Qualetec.DorlaBex.Proxy.Agent.CompanyService.UpdateInsuranceCompany(new Qualetec.DorlaBex.Service.Common.Request.UpdateInsuranceCompanyRequest
                {
                    InsuranceCompany = InsuranceCompany
                });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(
                    response.Message,
                    string.Format("Unable to save {0}", "Example Motors"));
            }
            // Only the success flag is used, so the local InsuranceCompany stays as sent and
            // OnSaved reports its existing Id.
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
                Executed(this.InsuranceCompany.Id);
            // Subscribers get the Id first, and then listeners are told the record was Modified
            // rather than Added.
            NotifyChanged(Qualetec.Observer.RecordState.Modified);
        }

        protected override void SetTitle()
        {
            // For example, a CompanyName of X gives the title "Edit insurance company -- X".
            this.View.Title = string.Format("Edit insurance company -- {0}", InsuranceCompany.CompanyName);
        }
    }
}
