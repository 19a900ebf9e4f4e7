/*
 * Lists the report types and, for the selected type, its report templates. Add copies the selected
 * template into a new one, Edit opens the selected template, Delete removes it (system templates
 * cannot be removed) and Set-as-default makes it the type's default, all through the report
 * service. Templates changed on other screens reload the list.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presenter.Report
{
    public class ManagerReportTemplatePresenter : SearchPresenter<IManagerReportTemplateView>
    {
        /// <summary>
        /// Bound sources of the two grids. They are created in PreparePresenter and set to null in
        /// Dispose, so every method that touches them assumes the presenter is prepared and not yet
        /// disposed.
        /// </summary>
        private AsyncBindingList<DorlaBex.Service.Common.DTO.Report> _reportTypes;
        private AsyncBindingList<ReportTemplateSummary> _templates;
        /// <summary>
        /// Token of the ReportTemplate change subscription, kept so Dispose can unsubscribe. Until
        /// then any published template change reloads the templates of the selected type, whatever
        /// screen caused it.
        /// </summary>
        private SubscriptionToken _templateToken;

        public ManagerReportTemplatePresenter(Command command)
            : base(command.FormBuilder.Form as IManagerReportTemplateView)
        {
        }

        public override void PreparePresenter()
        {
            // The grid sources are created before anything is loaded, because InitializeData and
            // LoadTemplates clear and fill these lists and would fail on null.
            _reportTypes = View.ReportTypeGrid.CreateSource();
            _templates = View.ReportTemplateGrid.CreateSource();
            ViewTextHeaderName = "Manage Report Template";
            View.ReportTypeGrid.ReportTypeSelectionChanged += OnReportTypeChanged;
            View.ReportTemplateGrid.SetAsDefaultReport += OnSetAsDefault;
            // Subscribed with ThreadOption.UIThread so the reload, which clears and refills a grid
            // source, runs on the UI thread whatever thread publishes the change.
            _templateToken = ObserverHelper.GetEvent<RecordChangedEvent<ReportTemplate>>().Subscribe(args => LoadTemplates(), ThreadOption.UIThread);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            var response = Agent.ReportService.FindReport(new FindReportRequest());
            // On failure the method returns before a row is selected or templates are loaded, so
            // both grids stay empty.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load reports");
                return;
            }
            _reportTypes.AddRange(response.Reports);
            View.ReportTypeGrid.SelectFirstRow();
            // LoadTemplates is called directly after the first type is selected, so the template
            // grid is filled for that type. With no report types, no type is selected and the list
            // is only cleared.
            LoadTemplates();
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            // Read once for Add and Edit, which both do nothing when it is null. OnDelete checks
            // for null itself.
            var selected = View.ReportTemplateGrid.SelectedReportTemplate;
            switch (buttonType)
            {
                case ButtonType.Add:
                    // Add is driven by the selected template: its id goes into the AddCommand as
                    // UniqueId, so with no selection nothing opens.
                    if (selected != null)
                        ApplicationManager.Manager<IReportTemplateManager>().Execute(new AddCommand(SavingType.SaveAndClose, FormModal.Normal, new ReportTemplateCommandInfo { UniqueId = selected.Id }));
                    break;
                case ButtonType.Edit:
                    if (selected != null)
                        ApplicationManager.Manager<IReportTemplateManager>().Execute(new EditCommand(new ReportTemplateCommandInfo { UniqueId = selected.Id }));
                    break;
                case ButtonType.Delete:
                    OnDelete(selected);
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        private void OnReportTypeChanged(object sender, EventArgs e)
        {
            LoadTemplates();
        }

        private void LoadTemplates()
        {
            // Cleared first, so a missing type selection or a failed call leaves the grid empty.
            // In those cases the header count and the Allow flags keep their previous values.
            _templates.Clear();
            var reportType = View.ReportTypeGrid.SelectedReportType;
            if (reportType == null)
                return;
            var response = Agent.ReportService.FindReportTemplateSummary(new FindReportTemplateSummaryRequest { ReportTypeId = reportType.ReportTypeId });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load report templates");
                return;
            }
            _templates.AddRange(response.ReportTemplates);
            // For example, three templates give the header "Manage Report Template (3)".
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, _templates.Count));
            // Edit, Delete and Set-as-default are all enabled only when the selected type has at
            // least one template.
            View.ReportTemplateGrid.AllowEdit = View.ReportTemplateGrid.AllowDelete = View.ReportTemplateGrid.AllowSetAsDefaultReport = _templates.Any();
            View.ReportTemplateGrid.SelectFirstRow();
        }

        private void OnDelete(ReportTemplateSummary selected)
        {
            if (selected == null)
                return;
            // The system check comes before the confirmation, so the user is never asked to
            // confirm a delete that cannot happen.
            if (selected.IsSystem)
            {
                ApplicationManager.MessageShowWarning("A system report template cannot be deleted.", "Delete Report Template");
                return;
            }
            // Only Yes continues; both No and Cancel abandon the delete.
            if (ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", "Delete Report Template") != System.Windows.Forms.DialogResult.Yes)
                return;
            // The service delete runs inside the callback handed to the manager's Execute,
            // together with a DeleteCommand for the same id. A failed response only shows a
            // warning.
            ApplicationManager.Manager<IReportTemplateManager>().Execute(new DeleteCommand(selected.Id), service =>
            {
                var response = Agent.ReportService.DeleteReportTemplate(new DeleteReportTemplateRequest { ReportTemplateId = selected.Id });
                if (!response.Success)
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to delete report template");
            });
            // The list is reloaded after Execute returns, whether or not the delete succeeded.
            LoadTemplates();
        }

        private void OnSetAsDefault(object sender, EventArgs e)
        {
            var selected = View.ReportTemplateGrid.SelectedReportTemplate;
            if (selected == null)
                return;
            var response = Agent.ReportService.SetAsDefaultReportTemplate(new SetAsDefaultReportTemplateRequest { ReportTemplateId = selected.Id });
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to set the default report template");
            // Reloaded whether or not the call succeeded, so the grid reflects what the service
            // now holds as the default.
            LoadTemplates();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handlers and the subscription are removed before the lists are nulled, so
                // later events cannot reach a presenter whose sources are gone.
                View.ReportTypeGrid.ReportTypeSelectionChanged -= OnReportTypeChanged;
                View.ReportTemplateGrid.SetAsDefaultReport -= OnSetAsDefault;
                ObserverHelper.GetEvent<RecordChangedEvent<ReportTemplate>>().Unsubscribe(_templateToken);
                _reportTypes = null;
                _templates = null;
            }
            base.Dispose(disposing);
        }
    }
}
