/*
 * Links an ISyncView to the default marketing plug-in. PreparePresenter wires the view's clicks
 * and the plug-in's events, and Dispose unwires the same set. Run moves each export or import onto
 * a background task. PreparePresenter must be called before any button works, because it also
 * fills the view's lists from GetList and installs SaveCustomer as the callback the plug-in uses
 * for imported records. The _running flag is set by Run and cleared when the task ends, which lets
 * ViewClosing stop a job that is still in progress.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Marketing.Args;
using Qualetec.Plugins.Marketing.DTO;
using Qualetec.Plugins.Marketing.Forms;
using Qualetec.Windows;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter;

namespace Qualetec.Plugins.Marketing.Presenters
{
    /// <summary>
    /// Runs the default marketing package from the sync screen. Export sends the customers that have
    /// an e-mail address and allow e-mail to the chosen list; import hands the list's subscribers
    /// back through SynchronizeAction, and each one is added or updated as a customer. Work runs off
    /// the UI thread; Stop asks the package to stop.
    /// </summary>
    internal class SyncPresenter : IPresenter<ISyncView>
    {
        /// <summary>
        /// Fetched once in the constructor; every handler and subscription in this class goes
        /// through this one instance.
        /// </summary>
        private readonly IPluginMarketing _marketing;

        /// <summary>
        /// True from the start of Run until its continuation runs; read when the view closes.
        /// </summary>
        private bool _running;

        public SyncPresenter(Command command)
        {
            // The as cast leaves View null when the built form is not an ISyncView.
            View = command.FormBuilder.Form as ISyncView;
            _marketing = MarketingPluginLoader.GetDefaultMarketing();
        }

        public event ExecuteItemHandler Executed;
        public event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        public ISyncView View { get; private set; }

        public void PreparePresenter()
        {
            View.ExportClick += View_ExportClick;
            View.ImportClick += View_ImportClick;
            View.SegmentHowToClick += View_SegmentHowToClick;
            View.StopClick += View_StopClick;
            // Both the start and the progress events go to the same ShowProgress handler.
            _marketing.ExportImportStart += View.ShowProgress;
            _marketing.ExportImportProgress += View.ShowProgress;
            _marketing.ProcessAction += View.AddAction;
            _marketing.Stoping += Marketing_Stoping;
            // SynchronizeAction is a single delegate, not an event, so assigning it replaces any
            // earlier handler; Dispose sets it back to null.
            _marketing.SynchronizeAction = SaveCustomer;
            View.SetLists(_marketing.GetList());
        }

        public void ViewClosing()
        {
            // Only a job started through Run is stopped; closing an idle screen does not call
            // Stop.
            if (_running) _marketing.Stop();
        }

        private void Marketing_Stoping(CancelActionArgs args)
        {
            // Adds a warning row to the view's action list each time the plug-in reports that it
            // is stopping.
            View.AddAction(new SynchronisationAction {Id = Guid.NewGuid(), Action = "Stopped", State = ActionState.Warning});
        }

        private void View_ExportClick(object sender, EventArgs e)
        {
            SubscriberList list = View.SelectedList;
            // Nothing happens without a selected list; the selection is read here, before the work
            // moves off this thread.
            if (list == null) return;
            Run(() =>
            {
                // Asks only for active customers that have an e-mail address and allow e-mail; a
                // failed response throws, and Run turns that into an Error row.
                FindCustomerResponse response = Agent.AccountReceivableService.FindCustomer(
                    new FindCustomerRequest {IncludeInActive = false, OnlyHasEmail = true, OnlyAllowEmail = true});
                if (!response.Success) throw new InvalidOperationException(response.Message);
                _marketing.ExportSubscriber(new ExportArgs {List = list, Customers = response.Customers});
            });
        }

        private void View_ImportClick(object sender, EventArgs e)
        {
            SubscriberList list = View.SelectedList;
            if (list == null) return;
            Run(() => _marketing.ImportSubscriber(list));
        }

        private void View_SegmentHowToClick(object sender, EventArgs e)
        {
            _marketing.ShowSegmentHowTo();
        }

        private void View_StopClick(object sender, EventArgs e)
        {
            _marketing.Stop();
        }

        private void SaveCustomer(SynchronizationArgs args)
        {
            // Records that are not Customer objects are skipped, and args is left untouched.
            var customer = args.Record as Customer;
            if (customer == null) return;
            // Added means a new subscriber becomes a new customer; every other row state is sent
            // as an update. The cast to ResponseBase gives both branches of the conditional one
            // type.
            ResponseBase response = args.State == DataRowState.Added
                ? (ResponseBase) Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest {Customers = new[] {customer}})
                : Agent.AccountReceivableService.UpdateCustomer(new UpdateCustomerRequest {Customers = new[] {customer}});
            // The result is written back into args for the plug-in to read.
            args.Success = response.Success;
            args.Message = response.Message;
        }

        private void Run(Action work)
        {
            _running = true;
            View.SetRunning(true);
            // The continuation runs whether the work succeeds or throws. It clears the running
            // state and, on a fault, logs the base exception's message: a failed FindCustomer with
            // message M shows an Error row whose Description is M.
            Task.Run(work).ContinueWith(t =>
            {
                _running = false;
                View.SetRunning(false);
                if (t.Exception != null)
                    View.AddAction(new SynchronisationAction
                                   {
                                       Id = Guid.NewGuid(), Action = "Error",
                                       Description = t.Exception.GetBaseException().Message, State = ActionState.Error
                                   });
            });
        }

        public void Dispose()
        {
            View.ExportClick -= View_ExportClick;
            View.ImportClick -= View_ImportClick;
            View.SegmentHowToClick -= View_SegmentHowToClick;
            View.StopClick -= View_StopClick;
            _marketing.ExportImportStart -= View.ShowProgress;
            _marketing.ExportImportProgress -= View.ShowProgress;
            _marketing.ProcessAction -= View.AddAction;
            _marketing.Stoping -= Marketing_Stoping;
            // Clears the callback so the plug-in no longer calls into this presenter.
            _marketing.SynchronizeAction = null;
        }
    }
}
