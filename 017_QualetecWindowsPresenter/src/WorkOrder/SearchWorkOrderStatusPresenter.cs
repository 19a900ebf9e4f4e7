/*
 * Loads work order statuses into the view's grid and reloads them whenever a work order change
 * event is published. PreparePresenter creates the grid source and subscribes to changes, and
 * InitializeData starts the first load. Each load pulls pages of ten from the service on a pool
 * thread and appends them in batches. A version counter makes results from a superseded load, or
 * from a load still running after Dispose, be ignored. BuildQuery supplies a StatusId filter with
 * the values 1 and 2.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Desktop.Controls;
using Qualetec.Windows.View;
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.Windows.View.WorkOrder;
using System.Linq.Dynamic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace Qualetec.Windows.Presenter.WorkOrder
{
    public class SearchWorkOrderStatusPresenter : SearchPresenter<ISearchWorkOrderStatusView>
    {
        private Command command;
        private WorkOrderCommandInfo commandInfo;
        private AsyncBindingList<WorkOrderStatus> _workOrders;

        private SubscriptionToken _workOrderToken;
        private IDisposable _loadSubscription;
        /// <summary>
        /// Bumped by every load and by Dispose; callbacks compare it with the value they captured.
        /// </summary>
        private int _loadVersion;

        #region Constructor
        public SearchWorkOrderStatusPresenter(Command command, WorkOrderCommandInfo commandInfo) :
            base(command.FormBuilder.Form as ISearchWorkOrderStatusView)
        {
            this.command = command;
            this.commandInfo = commandInfo;
        }
        #endregion

        public override void PreparePresenter()
        {
            _workOrders = View.WorkOrderGrid.CreateSource();
            ViewTextHeaderName = "Work Orders";
            AddEventHandlers();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            PopulateWorkOrders();
            base.InitializeData();
        }

        #region Event Handlers
        private void AddEventHandlers()
        {
            // The handler runs on a background thread, so reloads can start off the UI thread.
            _workOrderToken = ObserverHelper
                .GetEvent<RecordChangedEvent<Qualetec.DorlaBex.Service.Common.DTO.WorkOrder>>()
                .Subscribe(OnWorkOrderChanged, ThreadOption.BackgroundThread);
        }

        private void RemoveEventHandlers()
        {
            ObserverHelper
                .GetEvent<RecordChangedEvent<Qualetec.DorlaBex.Service.Common.DTO.WorkOrder>>()
                .Unsubscribe(_workOrderToken);
        }
        #endregion

        #region ObserverHandler
        private void OnWorkOrderChanged(RecordChangedEventArgs<Qualetec.DorlaBex.Service.Common.DTO.WorkOrder> args)
        {
            PopulateWorkOrders();
        }

        private void PopulateWorkOrders()
        {
            // Disposing the earlier subscription stops it from delivering more batches before the
            // list is cleared.
            if (_loadSubscription != null)
                _loadSubscription.Dispose();
            // For example, the first load captures 1; a change event starts a load that captures
            // 2, and a batch still arriving from the first load sees 1 ≠ 2 and is dropped.
            int version = System.Threading.Interlocked.Increment(ref _loadVersion);
            ApplicationManager.ApplicationBusy(true);
            _workOrders.Clear();
            // Finally runs on completion, on error or on disposal, so the busy state is cleared
            // only when this load is still current.
            _loadSubscription = GetAllWorkOrders(null)
                .ToObservable(Scheduler.Default)
                .Buffer(10)
                .ObserveOn(Scheduler.Default)
                .Finally(() => { if (version == _loadVersion) OnLoadWorkOrderCompleted(); })
                .Subscribe(data =>
                {
                    // Reads the field into a local because Dispose can set it to null on another
                    // thread.
                    var list = _workOrders;
                    if (version == _loadVersion && list != null)
                        list.AddRange(data);
                },
                ex => { ApplicationManager.MessageShowWarning(ex.Message, "Qualetec workshop"); });
        }

        private void OnLoadWorkOrderCompleted()
        {
            if (_workOrders != null)   // the screen closed while a load ran: the load completes on a pool thread after Dispose
                View.WorkOrderGrid.SelectAll();
            ApplicationManager.ApplicationBusy(false);
        }

        /// <summary>
        /// Lazy iterator that requests one page per loop with Skip 0, 10, 20 and so on, stopping
        /// after the first empty page; the ids are passed through as WorkOrderIds.
        /// </summary>
        private IEnumerable<WorkOrderStatus> GetAllWorkOrders(Guid[] ids)
        {
            FindWorkOrderStatusRequest request = new FindWorkOrderStatusRequest
            {
                WorkOrderIds = ids,
                Paging = new Paging { Take = 10 }
            };

            FindWorkOrderStatusResponse response = null;

            do
            {
                response = Agent.AccountReceivableService.FindWorkOrderStatus(request);
                // An unsuccessful response throws, which ends the enumeration and reaches the
                // subscriber's error handler.
                if (response.Success == false)
                {
                    throw new Exception(response.Message);
                }
                // Skip is advanced before the items are yielded, so the next request fetches the
                // following page.
                request.Paging.Skip += request.Paging.Take;

                foreach (var item in response.WorkOrderStatus)
                    yield return item;
            }
            while (response != null && response.WorkOrderStatus.Any());
        }
        #endregion

        protected override System.Linq.Dynamic.Query BuildQuery()
        {
            Query wo = new Query();


            // Holds one criterion: StatusId equal to the array {1, 2}. Utilities.BuildCriterias
            // applies it to the query.
            List<Criteria> criterias = new List<Criteria>() {
                    new TheCriteria<int[]>(Operator.EqualTo){
                        Field ="StatusId",
                        Value=new int[] {1,2}
                    },
            };

            Utilities.BuildCriterias(wo, criterias);

            return wo;

        }

        #region dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
                if (_loadSubscription != null)
                    _loadSubscription.Dispose();
                // Makes the version captured by any running load stale, so its later batches are
                // discarded.
                System.Threading.Interlocked.Increment(ref _loadVersion);
                _workOrders = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
