/*
 * Lists the work orders matching the search criteria a page at a time, opens the add and edit
 * screens for them, deletes through the work order manager, duplicates, and converts the selected
 * work order to an invoice (which is then opened). Work orders changed on other screens are merged
 * into the list when they match the criteria.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presenter.WorkOrder
{
    public class SearchWorkOrderPresenter : SearchPresenter<IManageWorkOrderView>
    {
        /// <summary>
        /// Used for both the grid's page size and the Skip/Take of each request; page 3 gives Skip
        /// 200 and Take 100.
        /// </summary>
        private const int PageSize = 100;
        /// <summary>
        /// A binding source created by the grid, cleared and refilled for each page. It is set to
        /// null on Dispose, which EnableActions tolerates.
        /// </summary>
        private AsyncBindingList<WorkOrderSummary> _workOrders;
        /// <summary>
        /// Kept so Dispose can unsubscribe the same handler.
        /// </summary>
        private SubscriptionToken _workOrderToken;

        public SearchWorkOrderPresenter(IManageWorkOrderView view, WorkOrderCommandInfo commandInfo)
            : base(view)
        {
        }

        public override void PreparePresenter()
        {
            // The source must exist before EnableActions and LoadPage, because both read
            // _workOrders.
            _workOrders = View.WorkOrderGrid.CreateSource();
            View.WorkOrderGrid.PageSize = PageSize;
            View.WorkOrderGrid.SupportPagination = true;
            ViewTextHeaderName = "Manage Work Order";
            // The list is still empty here, so edit, delete, convert and duplicate start disabled.
            EnableActions();
            View.FindWorkOrderControl.Search += OnSearch;
            View.ConvertToInvoice += OnConvertToInvoice;
            View.Duplicate += OnDuplicate;
            View.WorkOrderGrid.LoadData += OnLoadData;
            // Work order changes are delivered on the UI thread, where OnWorkOrderChanged updates
            // the bound list and the view.
            _workOrderToken = ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.WorkOrder>>().Subscribe(OnWorkOrderChanged, ThreadOption.UIThread);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // The first page loads using whatever criteria the find control holds at start.
            LoadPage(new PaginationEventArgs(1, PageSize));
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    ApplicationManager.Manager<IWorkOrderManager>().Execute(new AddCommand());
                    break;
                case ButtonType.Edit:
                    var selected = View.WorkOrderGrid.SelectedWorkOrder;
                    // Edit does nothing when no row is selected.
                    if (selected != null)
                        ApplicationManager.Manager<IWorkOrderManager>().Execute(new EditCommand(new WorkOrderCommandInfo { UniqueId = selected.Id }));
                    break;
                case ButtonType.Delete:
                    OnDelete();
                    break;
                default:
                    // Any other button falls back to the base presenter's handling.
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        protected override Query BuildQuery()
        {
            var query = new Query();
            // Only the work order number becomes a criterion, matched with StartsWith. A blank or
            // whitespace number leaves the query with no criteria.
            if (!string.IsNullOrWhiteSpace(View.FindWorkOrderControl.WorkOrderNumber))
                query.AddQuery(new TheCriteria<string>(Operator.StartsWith) { Field = "WorkOrderNumber", Value = View.FindWorkOrderControl.WorkOrderNumber });
            return query;
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // Paging is reset so the grid shows page 1, matching the request made next.
            View.WorkOrderGrid.ResetPaging();
            LoadPage(new PaginationEventArgs(1, PageSize));
        }

        private void OnLoadData(object sender, PaginationEventArgs e)
        {
            // The grid raises this when the user moves to another page.
            LoadPage(e);
        }

        private void LoadPage(PaginationEventArgs page)
        {
            var find = View.FindWorkOrderControl;
            // Math.Max keeps the page at 1 or above, so page 0 gives Skip 0. A missing customer or
            // invoice-to is sent as 0 through GetValueOrDefault.
            var response = Agent.AccountReceivableService.FindWorkOrderSummary(new FindWorkOrderSummaryRequest
            {
                Paging = new Paging { Skip = (Math.Max(page.Page, 1) - 1) * PageSize, Take = PageSize },
                WorkOrderNumber = find.WorkOrderNumber,
                PlateNumber = find.VehiclePlateNumber,
                CustomerId = find.CustomerId.GetValueOrDefault(),
                InvoiceTo = find.InvoiceTo.GetValueOrDefault(),
                StatusId = find.StatusId,
                JobType = find.JobType,
                FilterDateType = find.DateTypeFilter,
                DatePeriod = find.Period,
                StartDate = find.StartDate,
                EndDate = find.EndDate
            });
            // On failure, the list, total and header keep the previous page.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load work orders");
                return;
            }
            // The list is cleared and refilled between BeginDataBinding and EndDataBinding.
            View.WorkOrderGrid.BeginDataBinding();
            _workOrders.Clear();
            _workOrders.AddRange(response.WorkOrders);
            View.WorkOrderGrid.EndDataBinding();
            // TotalRows counts the matches on every page, not only the up to 100 rows shown, and
            // it drives both the pagination and the header count.
            View.WorkOrderGrid.TotalRecords = response.TotalRows;
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, response.TotalRows));
            // Selecting the first row gives Edit, Delete, Duplicate and Convert a target straight
            // away.
            View.WorkOrderGrid.SelectFirstRow();
            EnableActions();
        }

        private void OnWorkOrderChanged(RecordChangedEventArgs<DorlaBex.Service.Common.DTO.WorkOrder> args)
        {
            var ids = args.Records.Select(w => w.Id).ToArray();
            if (args.RecordState == RecordState.Deleted)
            {
                // Deleted records are removed from the list by id, with no service call.
                _workOrders.RemoveAll(w => ids.Contains(w.Id));
            }
            else
            {
                // For added or changed records, fresh summaries are fetched by id and merged only
                // if WithinTheCriteria accepts them. Otherwise the list is left unchanged.
                var response = Agent.AccountReceivableService.FindWorkOrderSummary(new FindWorkOrderSummaryRequest { WorkOrderIds = ids });
                if (response.Success && WithinTheCriteria(response.WorkOrders.AsQueryable()))
                    SyncrhonizeList(_workOrders, response.WorkOrders, args.RecordState);
            }
            EnableActions();
        }

        private void OnDelete()
        {
            var selected = View.WorkOrderGrid.SelectedWorkOrder;
            // A selected row and a Yes answer are both required; No and Cancel both abort.
            if (selected == null || ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", "Delete Work Order") != System.Windows.Forms.DialogResult.Yes)
                return;
            // The delete request and the row removal sit in the callback given to the manager
            // along with the DeleteCommand. The row is removed only when the service reports
            // success.
            ApplicationManager.Manager<IWorkOrderManager>().Execute(new DeleteCommand(selected.Id), service =>
            {
                var response = Agent.AccountReceivableService.DeleteWorkOrder(new DeleteWorkOrderRequest { WorkOrderId = selected.Id });
                if (response.Success)
                    _workOrders.Remove(selected);
                else
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to delete work order");
            });
            // Runs as soon as Execute returns.
            EnableActions();
        }

        private void OnDuplicate(object sender, EventArgs e)
        {
            var selected = View.WorkOrderGrid.SelectedWorkOrder;
            // The duplicate is made from the selected row's id.
            if (selected != null)
                CommonActionHelper.DuplicateWorkOrder(selected.Id);
        }

        private void OnConvertToInvoice(object sender, EventArgs e)
        {
            var selected = View.WorkOrderGrid.SelectedWorkOrder;
            if (selected == null)
                return;
            var response = Agent.AccountReceivableService.ConvertWorkOrderToInvoice(new ConvertWorkOrderToInvoiceRequest { WorkOrderId = selected.Id });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to convert work order");
                return;
            }
            // After a successful conversion, the row leaves this list, the new invoice is
            // published as Added for other screens, and the invoice is then opened for editing by
            // its id.
            _workOrders.Remove(selected);
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Invoice>>().Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Invoice>(new[] { response.Invoice }, RecordState.Added));
            ApplicationManager.Manager<IInvoiceManager>().Execute(new EditCommand(new InvoiceCommandInfo { UniqueId = response.Invoice.Id }));
            EnableActions();
        }

        private void EnableActions()
        {
            // Any row enables all four actions. A null list (after Dispose) or an empty list
            // disables them.
            bool any = _workOrders != null && _workOrders.Any();
            View.AllowEdit = View.AllowDelete = View.AllowConvertToInvoice = View.AllowDuplicate = any;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.FindWorkOrderControl.Search -= OnSearch;
                View.ConvertToInvoice -= OnConvertToInvoice;
                View.Duplicate -= OnDuplicate;
                View.WorkOrderGrid.LoadData -= OnLoadData;
                // Unsubscribes with the saved token.
                ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.WorkOrder>>().Unsubscribe(_workOrderToken);
                _workOrders = null;
            }
            base.Dispose(disposing);
        }
    }
}
