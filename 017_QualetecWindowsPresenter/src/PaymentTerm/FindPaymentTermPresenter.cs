/*
 * Search screen that lists every payment term in a grid and lets the user add, edit or delete one.
 * PreparePresenter creates the async task, hooks its completion and subscribes to payment term
 * change events. InitializeData then creates the grid's binding list and loads the terms in the
 * background. When loading completes, a row is selected and the header shows the count. Add and
 * edit go through the payment term manager as modal commands. Delete removes the row and publishes
 * the change, and change events from anywhere are merged into the list. Dispose detaches the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View;
using Qualetec.Windows.View.PaymentTerm;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls.Button;

namespace Qualetec.Windows.Presenter.PaymentTerm
{
    /// <summary>
    /// Responsible in binding and calling manager to create new or update and existing payment terms
    /// </summary>
    public class FindPaymentTermPresenter : SearchPresenter<IFindPaymentTermView>
    {
        private PaymentTermCommandInfo commandInfo;
        /// <summary>
        /// Token from the change-event subscription, kept so RemoveEventHandlers can unsubscribe.
        /// </summary>
        private SubscriptionToken _paymentToken;
        /// <summary>
        /// Id of the first record in the last accepted change event. After a load completes, it
        /// picks the row to select instead of the first row.
        /// </summary>
        private Guid? _currentSelectedId;
        /// <summary>
        /// Binding list created by the grid in InitializeData and shared by the loader, the delete
        /// path and the change handler.
        /// </summary>
        private AsyncBindingList<DTO.PaymentTerm> _paymentTerms;
        private AsynchronousTask _task;
        /// <summary>
        /// Cached query, built once on first request by BuildQuery.
        /// </summary>
        private Query _query;


        public FindPaymentTermPresenter(IFindPaymentTermView view, PaymentTermCommandInfo commandInfo)
            : base(view)
        {
            this.commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            // The task must exist before AddEventHandlers attaches to its TaskCompleted event.
            _task = new AsynchronousTask();
            ViewTextHeaderName = "Manage Payment Term";
            AddEventHandlers();
            // The header text and handlers are set before base preparation runs.
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            //initialize binding list that is real-time capable
            _paymentTerms = View.FindPaymentTerm.PaymentGrid.CreateSource();
            // PopulatePayments runs through the async task, and _task_TaskCompleted handles the
            // finish.
            _task.TaskAsyncGet(PopulatePayments);
        }

        int PopulatePayments()
        {
            //add payment terms to the binding list
            var count = 0;
            // An empty request, so every payment term is asked for. On failure the list stays
            // empty, 0 is returned and no message is shown.
            var response =
                (Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest())) as FindPaymentTermResponse;
            if (response.Success)
            {
                // The count is taken from the response; for example, 5 terms returned gives 5
                // here.
                count = response.PaymentTerms.Count();
                _paymentTerms.AddRange(response.PaymentTerms);
            }
            return count;
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            // Add, Edit and Delete are handled here, and every other button type goes to the base
            // search presenter.
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAddPaymentTerm();
                    break;

                case ButtonType.Edit:
                    OnEditPaymentTerm();
                    break;

                case ButtonType.Delete:
                    OnDeletePaymentTerm();
                    break;

                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// Notify manager to create new payment term
        /// </summary>
        void OnAddPaymentTerm()
        {
            try
            {
                // The busy state is cleared in the finally block even when the manager throws.
                ApplicationManager.ApplicationBusy(true);
                // The list on this screen is updated only through OnPaymentChanged, not here.
                ApplicationManager.Manager<IPaymentTermManager>().Execute(
                    new AddCommand(FormModal.True));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Notify manager to edit an existing record
        /// </summary>
        void OnEditPaymentTerm()
        {
            var paymentSelected = View.FindPaymentTerm.PaymentGrid.SelectedPayment;
            // Without a selected row, editing does nothing.
            if (paymentSelected == null)
            {
                return;
            }

            try
            {
                ApplicationManager.ApplicationBusy(true);
                // Only the selected term's Id is passed to the edit command, and the form opens
                // modally.
                ApplicationManager.Manager<IPaymentTermManager>().Execute(
                    new EditCommand(new PaymentTermCommandInfo { UniqueId = paymentSelected.Id },
                        FormModal.True));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Delete an existing
        /// </summary>
        void OnDeletePaymentTerm()
        {
            var paymentSelected = View.FindPaymentTerm.PaymentGrid.SelectedPayment;

            // The confirmation dialog is shown only when a row is selected, and deletion goes
            // ahead only on Yes.
            if (paymentSelected != null &&
                ApplicationManager.MessageShowYesNo(
                    "Are you sure you want to delete this record?",
                    "Delete Payment Term") == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);

                    // The manager runs the delete command along with this callback, which calls
                    // the accounts receivable service to delete the term.
                    ApplicationManager.Manager<IPaymentTermManager>().Execute(
                        new DeleteCommand(paymentSelected.Id),
                        new ExecuteService<Agent>((agent) =>
                        {
                            var response = Agent.AccountReceivableService.DeletePayment(
                                new DeletePaymentTermRequest { PaymentTermId = paymentSelected.Id }) as DeletePaymentTermResponse;

                            if (response.Success)
                            {
                                try
                                {
                                    // Grid binding is suspended while the removed row is
                                    // synchronized out of the list. EndDataBinding sits in
                                    // finally, so the grid resumes even if synchronizing throws.
                                    View.FindPaymentTerm.PaymentGrid.BeginDataBinding();
                                    this.SyncrhonizeList(_paymentTerms, new [] { paymentSelected }, RecordState.Removed);
                                }
                                finally
                                {
                                    View.FindPaymentTerm.PaymentGrid.EndDataBinding();
                                    // The Removed event is published to all subscribers, and this
                                    // presenter's own OnPaymentChanged subscription receives it as
                                    // well.
                                    ObserverHelper.GetEvent<RecordChangedEvent<DTO.PaymentTerm>>().Publish(new RecordChangedEventArgs<DTO.PaymentTerm>(new[] { paymentSelected }, RecordState.Removed));
                                }
                            }
                            else
                            {
                                // When deletion fails, the list is left unchanged and the service
                                // message is shown.
                                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete customer");
                            }
                        }));
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }

        protected override Query BuildQuery()
        {
            // The query is created once and the same instance is returned on later calls.
            if (_query != null)
            {
                return _query;
            }
            _query = new Query();
            return _query;
        }

        void AddEventHandlers()
        {
            _task.TaskCompleted += _task_TaskCompleted;
            // The handler is subscribed with the background thread option, and the token is kept
            // for unsubscribing.
            _paymentToken = ObserverHelper.GetEvent<RecordChangedEvent<DTO.PaymentTerm>>().Subscribe(OnPaymentChanged, ThreadOption.BackgroundThread);
        }

        void RemoveEventHandlers()
        {
            _task.TaskCompleted -= _task_TaskCompleted;
            ObserverHelper.GetEvent<RecordChangedEvent<DTO.PaymentTerm>>().Unsubscribe(_paymentToken);
        }

        void OnPaymentChanged(RecordChangedEventArgs<DTO.PaymentTerm> args)
        {
            // Only changed records that match the current search criteria are merged into the
            // list.
            if (WithinTheCriteria(args.Records.AsQueryable()))
            {
                //get the record id
                _currentSelectedId = args.Records.FirstOrDefault().Id;
                //update the list with the changed record
                View.FindPaymentTerm.PaymentGrid.BeginDataBinding();
                // Adds, updates or removes the changed records in the binding list according to
                // args.RecordState, while grid binding is suspended.
                this.SyncrhonizeList(_paymentTerms, args.Records, args.RecordState);
                View.FindPaymentTerm.PaymentGrid.EndDataBinding();
                View.FindPaymentTerm.PaymentGrid.CurrentRow = _currentSelectedId.Value;
            }
        }

        void _task_TaskCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (_currentSelectedId.HasValue)
                {
                    //if there's a current selected id then that means a new record was added 
                    //we need to make sure this record is visible to our users
                    View.FindPaymentTerm.PaymentGrid.CurrentRow = _currentSelectedId.Value;
                }
                else
                {
                    // With no remembered id, such as on the first load, the first row is selected.
                    View.FindPaymentTerm.PaymentGrid.SelectFirstRow();
                }
                // Shows the header with the row count; for example, 5 terms gives "Manage Payment
                // Term (5)".
                View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, _paymentTerms.Count));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed before _task and _paymentToken are cleared, because
                // RemoveEventHandlers needs both.
                RemoveEventHandlers();
                commandInfo = null;
                _task = null;
                _paymentTerms = null;
                _paymentToken = null;
                _query = null;
            }
            base.Dispose(disposing);
        }
    }
}
