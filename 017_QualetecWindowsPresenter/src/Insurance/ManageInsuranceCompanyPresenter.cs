/*
 * Lists the insurance companies matching the search criteria and opens the add and edit screens
 * for them; a delete is run through the insurance company manager. Records added or changed on
 * other screens are merged into the list when they match the criteria.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Insurance;

namespace Qualetec.Windows.Presenter.Insurance
{
    using InsuranceCompany = Qualetec.DorlaBex.Service.Common.DTO.InsuranceCompany;

    public class ManageInsuranceCompanyPresenter : SearchPresenter<IFindInsuranceCompanyView>
    {
        /// <summary>
        /// Backs the grid. SearchCompanies fills it, change events and deletes update it, and
        /// Dispose releases it.
        /// </summary>
        private AsyncBindingList<InsuranceCompany> _companies;
        /// <summary>
        /// Kept so Dispose removes exactly this subscription.
        /// </summary>
        private SubscriptionToken _companyToken;

        public ManageInsuranceCompanyPresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IFindInsuranceCompanyView)
        {
        }

        public override void PreparePresenter()
        {
            // The list, search handler and subscription are set up before base.PreparePresenter
            // runs. Edit and delete stay off until a search finds rows.
            _companies = View.InsuranceCompanyGrid.CreateSource();
            View.AllowEdit = false;
            View.AllowDelete = false;
            ViewTextHeaderName = "Manage Insurance Company";
            View.FindInsuranceCompany.Search += OnSearch;
            // Handled on the UI thread because the handler updates the grid and buttons.
            _companyToken = ObserverHelper.GetEvent<RecordChangedEvent<InsuranceCompany>>().Subscribe(OnCompanyChanged, ThreadOption.UIThread);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // The first load uses whatever criteria the view holds when it opens.
            SearchCompanies();
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    // Add and edit run through the manager on other screens, and this list learns
                    // of the result through OnCompanyChanged.
                    ApplicationManager.Manager<IInsuranceCompanyManager>().Execute(new AddCommand());
                    break;
                case ButtonType.Edit:
                    var company = View.InsuranceCompanyGrid.SelectedInsuranceCompany;
                    // Edit does nothing when no row is selected.
                    if (company != null)
                        ApplicationManager.Manager<IInsuranceCompanyManager>().Execute(new EditCommand(new InsuranceCompanyCommandInfo { UniqueId = company.Id }));
                    break;
                case ButtonType.Delete:
                    OnDeleteCompany();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// Builds the query from the view's criteria. For example, code "AB" and name "Mut" give
        /// CompanyCode StartsWith "AB" AndAlso CompanyName Contains "Mut". The AndAlso joiner is
        /// added only when a criterion precedes it, and blank criteria yield an empty query.
        /// </summary>
        protected override Query BuildQuery()
        {
            var query = new Query();
            if (!string.IsNullOrWhiteSpace(View.FindInsuranceCompany.CompanyCode))
                query.AddQuery(new TheCriteria<string>(Operator.StartsWith) { Field = "CompanyCode", Value = View.FindInsuranceCompany.CompanyCode });
            if (!string.IsNullOrWhiteSpace(View.FindInsuranceCompany.InsuranceCompanyName))
            {
                if (query.Count > 0)
                    query.AddQuery(TheCriteria<string>.AndAlso());
                query.AddQuery(new TheCriteria<string>(Operator.Contains) { Field = "CompanyName", Value = View.FindInsuranceCompany.InsuranceCompanyName });
            }
            return query;
        }

        private void OnSearch(object sender, EventArgs e)
        {
            SearchCompanies();
        }

        private void SearchCompanies()
        {
            var response = Agent.CompanyService.FindInsuranceCompany(new FindInsuranceCompanyRequest
            {
                CompanyCode = View.FindInsuranceCompany.CompanyCode,
                CompanyName = View.FindInsuranceCompany.InsuranceCompanyName,
                IncludeDiscontinued = View.FindInsuranceCompany.IncludeDiscontinued
            });
            // When the search fails, the grid keeps its previous rows.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load insurance companies");
                return;
            }
            _companies.BeginBinding();
            _companies.Clear();
            _companies.AddRange(response.InsuranceCompanies);
            _companies.EndBinding();
            // Shows the count in the header, e.g. "Manage Insurance Company (3)".
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, _companies.Count));
            // Edit and delete are enabled only while the list has rows.
            View.AllowEdit = View.AllowDelete = _companies.Any();
            View.InsuranceCompanyGrid.SelectFirstRow();
        }

        private void OnCompanyChanged(RecordChangedEventArgs<InsuranceCompany> args)
        {
            // Records outside the current search criteria are ignored, so the list never shows
            // rows the search would exclude.
            if (!WithinTheCriteria(args.Records.AsQueryable()))
                return;
            SyncrhonizeList(_companies, args.Records, args.RecordState);
            // Moves the grid to the first changed record.
            View.InsuranceCompanyGrid.CurrentRow = args.Records.First().Id;
            View.AllowEdit = View.AllowDelete = _companies.Any();
        }

        private void OnDeleteCompany()
        {
            var company = View.InsuranceCompanyGrid.SelectedInsuranceCompany;
            // Both No and Cancel abort, as does having no selection.
            if (company == null || ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", "Delete Insurance Company") != System.Windows.Forms.DialogResult.Yes)
                return;
            // The delete call runs inside the callback given to the manager. On success, the row
            // is removed from this list only, and no change event is published.
            ApplicationManager.Manager<IInsuranceCompanyManager>().Execute(new DeleteCommand(company.Id), service =>
            {
                var response = Agent.CompanyService.DeleteInsuranceCompany(new DeleteInsuranceCompanyRequest { InsuranceCompanyId = company.Id });
                if (response.Success)
                    SyncrhonizeList(_companies, new[] { company }, RecordState.Delete);
                else
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to delete insurance company");
            });
            // The buttons are recomputed once Execute returns.
            View.AllowEdit = View.AllowDelete = _companies.Any();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.FindInsuranceCompany.Search -= OnSearch;
                // Unsubscribes with the saved token, then drops the list.
                ObserverHelper.GetEvent<RecordChangedEvent<InsuranceCompany>>().Unsubscribe(_companyToken);
                _companies = null;
            }
            base.Dispose(disposing);
        }
    }
}
