/*
 * Lists the supplier invoices matching the search criteria a page at a time, opens the add and edit
 * screens for them, voids the selected one (the delete of this screen) through the supplier invoice
 * manager, pays it, creates a credit note from it or receives the refund of a direct-cash credit.
 * Supplier invoices changed on other screens are merged into the list when they match the criteria.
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
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.SupplierInvoice;
using TordeMex;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presenter.SupplierInvoice
{
    public class ManagerSupplierInvoicePresenter : SearchPresenter<IFindSupplierInvoiceView>
    {
        /// <summary>
        /// Rows per page. It is used both for the grid's page size and for the Skip and Take of
        /// every request.
        /// </summary>
        private const int PageSize = 100;
        /// <summary>
        /// Optional supplier context. When the search names no supplier, its SupplierId limits the
        /// list, and it presets the supplier of new invoices.
        /// </summary>
        private SupplierInvoiceCommandInfo _commandInfo;
        private AsyncBindingList<SupplierInvoiceSummary> _invoices;
        /// <summary>
        /// Token of the SupplierInvoice change subscription, kept so Dispose can unsubscribe.
        /// </summary>
        private SubscriptionToken _invoiceToken;

        public ManagerSupplierInvoicePresenter(IFindSupplierInvoiceView view, SupplierInvoiceCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            _invoices = View.SupplierInvoiceGrid.CreateSource();
            View.SupplierInvoiceGrid.PageSize = PageSize;
            View.SupplierInvoiceGrid.SupportPagination = true;
            ViewTextHeaderName = "Manage Supplier Invoice";
            // Called before any data is loaded. With no list yet, every action is disabled.
            EnableActions();
            View.FindSupplierInvoice.Search += OnSearch;
            View.PayPurchaseInvoice += OnPay;
            View.CreateCreditNote += OnCreateCreditNote;
            View.ReceivePayment += OnReceivePayment;
            View.SupplierInvoiceGrid.OnSelectionChanged += OnSelectionChanged;
            View.SupplierInvoiceGrid.LoadData += OnLoadData;
            // Subscribed on the UI thread, because OnInvoiceChanged edits the bound list and the
            // Allow flags.
            _invoiceToken = ObserverHelper.GetEvent<RecordChangedEvent<DTO.SupplierInvoice>>().Subscribe(OnInvoiceChanged, ThreadOption.UIThread);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Always starts at page 1.
            LoadPage(new PaginationEventArgs(1, PageSize));
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    // The new invoice gets the command info's supplier, or null when there is no
                    // command info.
                    ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new AddCommand(SavingType.Normal, ApplicationManager.GetFormDisplayMode(View as Form),
                        new SupplierInvoiceCommandInfo { SupplierId = _commandInfo != null ? _commandInfo.SupplierId : null }));
                    break;
                case ButtonType.Edit:
                    var selected = View.SupplierInvoiceGrid.SelectedInvoice;
                    if (selected != null)
                        ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo { UniqueId = selected.Id },
                            ApplicationManager.GetFormDisplayMode(View as Form)));
                    break;
                case ButtonType.Delete:
                    OnVoid();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// Builds criteria only for the invoice number (substring match) and the search's supplier
        /// id. Status and date filters are sent by LoadPage, but they do not appear here.
        /// </summary>
        protected override Query BuildQuery()
        {
            var query = new Query();
            if (!string.IsNullOrWhiteSpace(View.FindSupplierInvoice.InvoiceNumber))
                query.AddQuery(new TheCriteria<string>(Operator.Contains) { Field = "SupplierInvoiceNumber", Value = View.FindSupplierInvoice.InvoiceNumber });
            if (View.FindSupplierInvoice.SupplierId != Guid.Empty)
                query.AddQuery(new TheCriteria<Guid>(Operator.Equal) { Field = "SupplierId", Value = View.FindSupplierInvoice.SupplierId });
            return query;
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // Paging is reset before page 1 is loaded, so that new criteria do not keep an old
            // page position in the grid.
            View.SupplierInvoiceGrid.ResetPaging();
            LoadPage(new PaginationEventArgs(1, PageSize));
        }

        private void OnLoadData(object sender, PaginationEventArgs e)
        {
            LoadPage(e);
        }

        private void LoadPage(PaginationEventArgs page)
        {
            var find = View.FindSupplierInvoice;
            var response = Agent.AccountPayableService.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest
            {
                Paging = new Paging { Skip = (Math.Max(page.Page, 1) - 1) * PageSize, Take = PageSize, Descending = page.SortOrder == SortOrder.Descending, OrderBy = page.SortedMember },
                InvoiceNumber = find.InvoiceNumber,
                SupplierId = find.SupplierId != Guid.Empty || _commandInfo == null ? find.SupplierId : _commandInfo.SupplierId.GetValueOrDefault(),
                StatusId = find.StatusId.GetValueOrDefault() == 0 ? (int?)null : find.StatusId,
                FilterDateType = find.DateTypeFilter,
                DatePeriod = find.Period,
                StartDate = find.StartDate,
                EndDate = find.EndDate,
                IncludeExported = true
            });
            // A failed load keeps the previous page, count and header, and only shows a warning.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load supplier invoices");
                return;
            }
            // A successful response replaces the page rather than appending to it.
            _invoices.Clear();
            _invoices.AddRange(response.SupplierInvoices);
            // TotalRows is the match count across all pages, not just this one.
            View.SupplierInvoiceGrid.TotalRecords = response.TotalRows;
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, response.TotalRows));
            View.SupplierInvoiceGrid.SelectFirstRow();
            EnableActions();
        }

        private void OnInvoiceChanged(RecordChangedEventArgs<DTO.SupplierInvoice> args)
        {
            var ids = args.Records.Select(i => i.Id).ToArray();
            // Deleted records are removed locally with no service call. Any other state reloads
            // the summaries of the changed ids.
            if (args.RecordState == RecordState.Deleted)
            {
                _invoices.RemoveAll(i => ids.Contains(i.Id));
            }
            else
            {
                var response = Agent.AccountPayableService.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest { InvoiceIds = ids, IncludeExported = true });
                // The changed invoices are merged only when WithinTheCriteria accepts the returned
                // summaries, so records outside the current search are not added.
                if (response.Success && WithinTheCriteria(response.SupplierInvoices.AsQueryable()))
                    SyncrhonizeList(_invoices, response.SupplierInvoices, args.RecordState);
            }
            // Run in every case, since the selection or the list may have changed.
            EnableActions();
        }

        private void OnVoid()
        {
            var selected = View.SupplierInvoiceGrid.SelectedInvoice;
            // Nothing happens when no row is selected or when the answer is anything but Yes.
            if (selected == null || ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to void this supplier invoice?", "Void Supplier Invoice") != DialogResult.Yes)
                return;
            ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new DeleteCommand(selected.Id), service =>
            {
                var response = Agent.AccountPayableService.VoidSupplierInvoice(new VoidSupplierInvoiceRequest { SupplierInvoiceId = selected.Id });
                if (response.Success)
                    OnInvoiceChanged(new RecordChangedEventArgs<DTO.SupplierInvoice>(new[] { new DTO.SupplierInvoice { Id = selected.Id } }, RecordState.Modified));
                else
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to void supplier invoice");
            });
        }

        private void OnPay(object sender, EventArgs e)
        {
            var invoice = GetSelectedInvoice();
            if (invoice == null) return;
            ApplicationManager.Manager<IPaySupplierInvoiceManager>().Execute(new AddCommand(SavingType.RestoreChanges, FormModal.Modal, new PaymentCommandInfo
            {
                EntityId = invoice.SupplierId,
                Amount = invoice.Subtotal + invoice.TaxTotal - invoice.PaidAmount,
                TransactionId = invoice.Id
            }));
        }

        private void OnReceivePayment(object sender, EventArgs e)
        {
            var invoice = GetSelectedInvoice();
            if (invoice == null) return;
            ApplicationManager.Manager<IIssuePaymentManager>().Execute(new AddCommand(SavingType.RestoreChanges, FormModal.Modal, new PaymentCommandInfo
            {
                EntityId = invoice.SupplierId,
                Amount = Math.Abs(invoice.Subtotal + invoice.TaxTotal),
                Memo = string.Format("Credit from {0}", invoice.SupplierInvoiceNumber),
                TransactionId = invoice.Id,
                TransactionType = TransactionType.SupplierInvoice
            }));
        }

        private void OnCreateCreditNote(object sender, EventArgs e)
        {
            var selected = View.SupplierInvoiceGrid.SelectedInvoice;
            if (selected == null) return;
            try
            {
                // Busy is cleared in finally, so it is reset after a failed response's early
                // return or an exception.
                ApplicationManager.ApplicationBusy(true);
                var response = Agent.AccountPayableService.CreateCreditNote(new CreateCreditNoteRequest { InvoiceId = selected.Id });
                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                    return;
                }
                // The new credit note is announced as Added before it opens. This listener and
                // others then pick it up in the same way as any changed invoice.
                ObserverHelper.GetEvent<RecordChangedEvent<DTO.SupplierInvoice>>().Publish(new RecordChangedEventArgs<DTO.SupplierInvoice>(
                    new[] { new DTO.SupplierInvoice { Id = response.CreditNoteId } }, RecordState.Added));
                ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo { UniqueId = response.CreditNoteId }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private DTO.SupplierInvoice GetSelectedInvoice()
        {
            var selected = View.SupplierInvoiceGrid.SelectedInvoice;
            if (selected == null) return null;
            // The full invoice is loaded by id, because the amounts and supplier used for paying
            // come from this record. Its absence yields null, and the caller then stops.
            var response = Agent.AccountPayableService.FindSupplierInvoice(new FindSupplierInvoiceRequest { SupplierInvoiceId = selected.Id });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load supplier invoice");
                return null;
            }
            return response.SupplierInvoices.FirstOrDefault();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            EnableActions();
        }

        private void EnableActions()
        {
            // The rules that follow decide which actions the selected invoice allows. Without
            // rows, nothing is selected and only Edit follows this flag.
            bool any = _invoices != null && _invoices.Any();
            var selected = any ? View.SupplierInvoiceGrid.SelectedInvoice : null;
            bool directCash = selected != null && selected.InvoiceType == (int)InvoiceType.DirectCash;
            // Unpaid means not void and with status Incomplete or PartialPayment. It alone enables
            // Pay.
            bool unpaid = selected != null && !selected.IsVoid &&
                (selected.StatusId == (int)DocumentStatusType.Incomplete || selected.StatusId == (int)DocumentStatusType.PartialPayment);
            View.AllowEdit = any;
            View.AllowDelete = selected != null && !selected.IsVoid;
            View.AllowPayPurchaseInvoice = unpaid;
            // A refund can be received only for a direct-cash invoice that is not void and still
            // Incomplete.
            View.AllowReceivePayment = directCash && !selected.IsVoid && selected.StatusId == (int)DocumentStatusType.Incomplete;
            // A credit note needs an invoice that is not void, not direct-cash and not unpaid. An
            // Incomplete invoice therefore never offers both Pay and Credit Note.
            View.AllowCreateCreditNote = selected != null && !selected.IsVoid && !directCash && !unpaid;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Every handler hooked in PreparePresenter, and the subscription, is released
                // here, so late events cannot reach a presenter whose list is null.
                View.FindSupplierInvoice.Search -= OnSearch;
                View.PayPurchaseInvoice -= OnPay;
                View.CreateCreditNote -= OnCreateCreditNote;
                View.ReceivePayment -= OnReceivePayment;
                View.SupplierInvoiceGrid.OnSelectionChanged -= OnSelectionChanged;
                View.SupplierInvoiceGrid.LoadData -= OnLoadData;
                ObserverHelper.GetEvent<RecordChangedEvent<DTO.SupplierInvoice>>().Unsubscribe(_invoiceToken);
                _invoices = null;
                _commandInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}
