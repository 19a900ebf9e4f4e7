/*
 * Lists the invoices matching the search criteria a page at a time, opens the add and edit screens
 * for them (the cash sale screen for cash sale invoices), deletes through the invoice manager,
 * and on the selected invoice receives or issues a payment, creates a credit note, links a cash sale
 * to a customer or duplicates it. Invoices changed on other screens are merged into the list when
 * they match the criteria.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presenter.Invoice
{
    using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
    using DTOInvoice = Qualetec.DorlaBex.Service.Common.DTO.Invoice;

    /// <summary>
    /// Presenter for the invoice list screen, driven by view events and two observer events.
    /// _invoices is the one list every handler reads and changes, and EnableActions runs after each
    /// change so the buttons follow the current rows and selection.
    /// </summary>
    public class ManageInvoicePresenter : SearchPresenter<IManageInvoiceView>
    {
        /// <summary>
        /// Used both as the grid's page size and in the Skip arithmetic in LoadPage, so server
        /// pages and grid pages are the same size.
        /// </summary>
        private const int PageSize = 100;
        /// <summary>
        /// May be null; when it carries a CustomerId, the list and any new invoice are limited to
        /// that customer.
        /// </summary>
        private InvoiceCommandInfo _commandInfo;
        /// <summary>
        /// Bound row source for the grid, created in PreparePresenter and set to null in Dispose.
        /// </summary>
        private AsyncBindingList<InvoiceSummary> _invoices;
        /// <summary>
        /// Kept so Dispose can unsubscribe exactly these two observer subscriptions.
        /// </summary>
        private SubscriptionToken _invoiceToken;
        private SubscriptionToken _linkToken;

        public ManageInvoicePresenter(IManageInvoiceView view, InvoiceCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            // The source must exist before EnableActions below reads it and before any LoadPage
            // fills it.
            _invoices = View.InvoiceGrid.CreateSource();
            View.InvoiceGrid.PageSize = PageSize;
            View.InvoiceGrid.SupportPagination = true;
            ViewTextHeaderName = "Manage Invoices";
            EnableActions();
            View.FindInvoiceControl.Search += OnSearch;
            View.ReceivePayment += OnReceivePayment;
            View.IssuePayment += OnIssuePayment;
            View.CreateCreditNote += OnCreateCreditNote;
            View.LinkToCustomer += OnLinkToCustomer;
            View.Duplicate += OnDuplicate;
            View.InvoiceGrid.SelectionChanged += OnSelectionChanged;
            View.InvoiceGrid.LoadData += OnLoadData;
            View.GetingCustomProperty += OnGetingCustomProperty;
            // Both observer handlers run on the UI thread because they change the grid's bound
            // list.
            _invoiceToken = ObserverHelper.GetEvent<RecordChangedEvent<DTOInvoice>>().Subscribe(OnInvoiceChanged, ThreadOption.UIThread);
            _linkToken = ObserverHelper.GetEvent<InvoiceLinkedToCustomerEvent>().Subscribe(OnInvoiceLinked, ThreadOption.UIThread);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // The first load always starts at page 1 with the default sort and takes PageSize
            // rows.
            LoadPage(new PaginationEventArgs(1, PageSize));
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    // Passes on the list's customer into the new invoice's command info, or null
                    // when the list is not limited to one customer.
                    ApplicationManager.Manager<IInvoiceManager>().Execute(new AddCommand(SavingType.Normal, ApplicationManager.GetFormDisplayMode(View as Form),
                        new InvoiceCommandInfo { CustomerId = _commandInfo != null ? _commandInfo.CustomerId : null }));
                    break;
                case ButtonType.Edit:
                    // Edit and Delete act only on a selected row; with none, the button does
                    // nothing.
                    var selected = View.InvoiceGrid.SelectedInvoice;
                    // A row whose CustomerId is the session's cash sales customer is flagged, so
                    // the cash sale screen opens for it.
                    if (selected != null)
                        ApplicationManager.Manager<IInvoiceManager>().Execute(new EditCommand(new InvoiceCommandInfo
                        {
                            UniqueId = selected.Id,
                            IsCashSalesInvoice = selected.CustomerId == ApplicationSession.CashSalesCustomerId
                        }, ApplicationManager.GetFormDisplayMode(View as Form)));
                    break;
                case ButtonType.Delete:
                    OnDelete();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// Only the invoice number and the plate number become criteria, each a Contains match, so
        /// "12" matches "INV-0123". The other find fields are sent to the server in LoadPage but
        /// are not part of this query.
        /// </summary>
        protected override Query BuildQuery()
        {
            var query = new Query();
            if (!string.IsNullOrWhiteSpace(View.FindInvoiceControl.InvoiceNumber))
                query.AddQuery(new TheCriteria<string>(Operator.Contains) { Field = "InvoiceNumber", Value = View.FindInvoiceControl.InvoiceNumber });
            if (!string.IsNullOrWhiteSpace(View.FindInvoiceControl.VehiclePlateNumber))
                query.AddQuery(new TheCriteria<string>(Operator.Contains) { Field = "PlateNumber", Value = View.FindInvoiceControl.VehiclePlateNumber });
            return query;
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // Resetting the grid's paging first makes a new search begin at page 1 instead of the
            // page last shown.
            View.InvoiceGrid.ResetPaging();
            LoadPage(new PaginationEventArgs(1, PageSize));
        }

        private void OnLoadData(object sender, PaginationEventArgs e)
        {
            LoadPage(e);
        }

        /// <summary>
        /// Each load asks the server for one page and replaces the whole list. The grid holds only
        /// the current page, and TotalRecords tells it how many pages exist.
        /// </summary>
        private void LoadPage(PaginationEventArgs page)
        {
            var find = View.FindInvoiceControl;
            // Skip is (page − 1) × PageSize with page floored at 1, so page 3 skips 200 and takes
            // 100, and page 0 or 1 skips 0. A StatusId of null or 0 sends no status filter. With
            // no command info or no CustomerId, Guid.Empty is sent as the customer.
            var response = Agent.AccountReceivableService.FindInvoiceSummary(new FindInvoiceSummaryRequest
            {
                Paging = new Paging { Skip = (Math.Max(page.Page, 1) - 1) * PageSize, Take = PageSize, Descending = page.SortOrder == SortOrder.Descending, OrderBy = page.SortedMember },
                InvoiceNumber = find.InvoiceNumber,
                CustomerId = _commandInfo != null ? _commandInfo.CustomerId.GetValueOrDefault() : Guid.Empty,
                CustomerName = find.CustomerName,
                InvoiceToName = find.InvoiceToName,
                PlateNumber = find.VehiclePlateNumber,
                InvoiceStatus = find.StatusId.GetValueOrDefault() == 0 ? (int?)null : find.StatusId,
                InvoiceCategory = find.InvoiceCategory,
                FilterDateType = find.DateTypeFilter,
                DatePeriod = find.Period,
                StartDate = find.StartDate,
                EndDate = find.EndDate,
                IncludeCreditNote = true,
                IncludeCashSales = true,
                IncludeExported = true
            });
            // On failure the warning is shown and the previous rows, total and header stay as they
            // were.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load invoices");
                return;
            }
            _invoices.Clear();
            _invoices.AddRange(response.Invoices);
            // TotalRows counts every page, so the header can read "Manage Invoices (340)" while
            // only 100 rows are loaded.
            View.InvoiceGrid.TotalRecords = response.TotalRows;
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, response.TotalRows));
            // The first row is selected before EnableActions, so the buttons reflect that row.
            View.InvoiceGrid.SelectFirstRow();
            EnableActions();
        }

        /// <summary>
        /// Handles invoices added, changed or deleted anywhere, including the credit note this
        /// presenter publishes itself.
        /// </summary>
        private void OnInvoiceChanged(RecordChangedEventArgs<DTOInvoice> args)
        {
            var ids = args.Records.Select(i => i.Id).ToArray();
            // Deleted records are removed from the local list by id, with no server call; ids not
            // on the current page are ignored.
            if (args.RecordState == RecordState.Deleted)
            {
                _invoices.RemoveAll(i => ids.Contains(i.Id));
            }
            else
            {
                // Other changes are fetched again by id, with void invoices included, so a voided
                // invoice comes back with its new state.
                var response = Agent.AccountReceivableService.FindInvoiceSummary(new FindInvoiceSummaryRequest
                {
                    InvoiceIds = ids, IncludeCreditNote = true, IncludeCashSales = true, IncludeExported = true, IncludeVoid = true
                });
                // The fetched invoices are merged only when WithinTheCriteria accepts them.
                if (response.Success && WithinTheCriteria(response.Invoices.AsQueryable()))
                    SyncrhonizeList(_invoices, response.Invoices, args.RecordState);
            }
            EnableActions();
        }

        private void OnInvoiceLinked(InvoiceLinkedToCustomerEventArgs args)
        {
            // A link to a customer is treated as a modification, so the invoice is fetched again
            // and merged like any other change.
            OnInvoiceChanged(new RecordChangedEventArgs<DTOInvoice>(new[] { args.Invoice }, RecordState.Modified));
        }

        /// <summary>
        /// Supplies values the view asks for by name. Unknown names, and EmailToAddress with no
        /// selection, leave args.Value unchanged.
        /// </summary>
        private void OnGetingCustomProperty(Qualetec.Windows.Args.CustomPropertyEventArgs args)
        {
            var selected = View.InvoiceGrid.SelectedInvoice;
            switch (args.PropertyName)
            {
                case "EmailToAddress":
                    if (selected != null)
                    {
                        // The address comes from the party the invoice is made out to (InvoiceTo),
                        // not from CustomerId; no matching customer gives null.
                        var customer = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerId = selected.InvoiceTo }).Customers.FirstOrDefault();
                        args.Value = customer != null ? customer.Email : null;
                    }
                    break;
                case "ObjectId":
                    args.Value = selected != null ? selected.Id : (Guid?)null;
                    break;
            }
        }

        private void OnDelete()
        {
            var selected = View.InvoiceGrid.SelectedInvoice;
            // Deleting needs a selected row and an explicit Yes; No or Cancel returns with nothing
            // changed.
            if (selected == null || ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", "Delete Invoice") != DialogResult.Yes)
                return;
            // The callback given to the manager calls DeleteInvoice and removes the row only on
            // success; on failure it shows the service message and keeps the row.
            ApplicationManager.Manager<IInvoiceManager>().Execute(new DeleteCommand(selected.Id), service =>
            {
                var response = Agent.AccountReceivableService.DeleteInvoice(new DeleteInvoiceRequest { InvoiceId = selected.Id });
                if (response.Success)
                    _invoices.Remove(selected);
                else
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to delete invoice");
            });
            EnableActions();
        }

        private void OnReceivePayment(object sender, EventArgs e)
        {
            var selected = View.InvoiceGrid.SelectedInvoice;
            if (selected == null) return;
            // The suggested amount is what is still owed: Subtotal 100 plus TaxTotal 15 minus
            // PaidAmount 40 gives 75. The payer is InvoiceTo.
            ApplicationManager.Manager<IReceivePaymentManager>().Execute(new AddCommand(SavingType.Lazy, FormModal.Modal, new PaymentCommandInfo
            {
                EntityId = selected.InvoiceTo,
                Amount = (selected.Subtotal + selected.TaxTotal) - selected.PaidAmount,
                TransactionId = selected.Id,
                IsCashSalesEntity = selected.InvoiceTo == ApplicationSession.CashSalesCustomerId
            }));
        }

        private void OnIssuePayment(object sender, EventArgs e)
        {
            var selected = View.InvoiceGrid.SelectedInvoice;
            if (selected == null) return;
            // Math.Abs makes the amount positive whatever the sign of the total, so a total of
            // −115 gives 115. The payee is CustomerId.
            ApplicationManager.Manager<IIssuePaymentManager>().Execute(new AddCommand(SavingType.Lazy, FormModal.Modal, new PaymentCommandInfo
            {
                EntityId = selected.CustomerId,
                Amount = Math.Abs(selected.Subtotal + selected.TaxTotal),
                Memo = string.Format("Credit from {0}", selected.InvoiceNumber),
                TransactionId = selected.Id,
                TransactionType = TransactionType.Invoice,
                IsCashSalesEntity = selected.CustomerId == ApplicationSession.CashSalesCustomerId
            }));
        }

        private void OnCreateCreditNote(object sender, EventArgs e)
        {
            var selected = View.InvoiceGrid.SelectedInvoice;
            if (selected == null) return;
            try
            {
                // The busy state is cleared in finally, also when the warning return or an
                // exception leaves early.
                ApplicationManager.ApplicationBusy(true);
                var response = Agent.AccountReceivableService.CreateCreditNote(new CreateCreditNoteRequest { InvoiceId = selected.Id });
                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                    return;
                }
                // The published record holds only the new credit note's id; OnInvoiceChanged in
                // this presenter fetches invoices again by id, so the id is all it needs.
                ObserverHelper.GetEvent<RecordChangedEvent<DTOInvoice>>().Publish(new RecordChangedEventArgs<DTOInvoice>(
                    new[] { new DTOInvoice { Id = response.CreditNoteId } }, RecordState.Added));
                // The new credit note then opens for editing.
                ApplicationManager.Manager<IInvoiceManager>().Execute(new EditCommand(new InvoiceCommandInfo { UniqueId = response.CreditNoteId }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnLinkToCustomer(object sender, EventArgs e)
        {
            var selected = View.InvoiceGrid.SelectedInvoice;
            if (selected != null)
                CommonActionHelper.LinkInvoiceToCustomer(selected.Id);
        }

        private void OnDuplicate(object sender, EventArgs e)
        {
            var selected = View.InvoiceGrid.SelectedInvoice;
            if (selected != null)
                CommonActionHelper.DuplicateInvoice(selected.Id);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            EnableActions();
        }

        /// <summary>
        /// Edit, Delete and Duplicate need only a non-empty list. The other actions depend on the
        /// selected row's void flag, type and status.
        /// </summary>
        private void EnableActions()
        {
            bool any = _invoices != null && _invoices.Any();
            View.AllowEdit = View.AllowDelete = View.AllowDuplicate = any;
            var selected = any ? View.InvoiceGrid.SelectedInvoice : null;
            // "Open" here means not void and in status Open or PartiallyPaid.
            bool open = selected != null && !selected.IsVoid &&
                (selected.InvoiceStatus == (int)TordeMex.InvoiceStatus.Open || selected.InvoiceStatus == (int)TordeMex.InvoiceStatus.PartiallyPaid);
            bool credit = selected != null && selected.InvoiceType == (int)TordeMex.InvoiceType.CreditNote;
            // An ordinary open invoice can receive a payment. A credit note can issue one only
            // while its status is Open, so a PartiallyPaid credit note allows neither action.
            View.AllowReceivePayment = open && !credit;
            View.AllowIssuePayment = open && credit && selected.InvoiceStatus == (int)TordeMex.InvoiceStatus.Open;
            // A credit note can be created only from a paid, non-void invoice that is not itself a
            // credit note.
            View.AllowCreateCreditNote = selected != null && !selected.IsVoid && !credit && selected.InvoiceStatus == (int)TordeMex.InvoiceStatus.Paid;
            // Only cash sale invoices can be linked to a customer.
            View.AllowLinkToCustomer = selected != null && selected.CustomerId == ApplicationSession.CashSalesCustomerId;
        }

        /// <summary>
        /// Every view handler and both subscriptions attached in PreparePresenter are detached here
        /// before the list and the command info are dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.FindInvoiceControl.Search -= OnSearch;
                View.ReceivePayment -= OnReceivePayment;
                View.IssuePayment -= OnIssuePayment;
                View.CreateCreditNote -= OnCreateCreditNote;
                View.LinkToCustomer -= OnLinkToCustomer;
                View.Duplicate -= OnDuplicate;
                View.InvoiceGrid.SelectionChanged -= OnSelectionChanged;
                View.InvoiceGrid.LoadData -= OnLoadData;
                View.GetingCustomProperty -= OnGetingCustomProperty;
                ObserverHelper.GetEvent<RecordChangedEvent<DTOInvoice>>().Unsubscribe(_invoiceToken);
                ObserverHelper.GetEvent<InvoiceLinkedToCustomerEvent>().Unsubscribe(_linkToken);
                _invoices = null;
                _commandInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}
