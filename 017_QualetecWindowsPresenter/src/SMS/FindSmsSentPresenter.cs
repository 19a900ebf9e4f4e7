/*
 * Shows the log of sent SMS messages in a grid and lets the user resend any of them.
 * InitializeData creates the grid's list, gives the find control its starting filter with the end
 * date set to now, and runs a first search. Each search clears the list and cancels the previous
 * load. It then streams records page by page on a pool thread and adds them in batches on the UI
 * context; completion puts the row count in the title. Dispose detaches the handlers, cancels any
 * running load and drops the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;

namespace Qualetec.Windows.Presenter.SMS
{
    public class FindSmsSentPresenter : Qualetec.Windows.Common.Presenter.SearchPresenter<Qualetec.Windows.View.SMS.ICommunicationLogView>
    {
        Qualetec.Windows.Commands.Command command;
        /// <summary>
        /// Grid-bound list that searches fill; null after Dispose, which onCompleted checks for.
        /// </summary>
        Qualetec.Windows.Controls.AsyncBindingList<Qualetec.DorlaBex.Service.Common.DTO.CommunicationLog> _items = null;
        /// <summary>
        /// Handle of the load in progress, kept so that a new search or Dispose can cancel it.
        /// </summary>
        IDisposable _subscription = null;
        public FindSmsSentPresenter(Qualetec.Windows.Commands.Command command)
            : base(command.FormBuilder.Form as Qualetec.Windows.View.SMS.ICommunicationLogView)
        {
            this.command = command;
        }

        public override void PreparePresenter()
        {
            ViewTextHeaderName = "Find sent messages";
            base.PreparePresenter();
            AddEventHandlers();
        }

        protected override void InitializeData()
        {
            this._items = View.Grid.CreateSource();
            View.FindControl.DateTypeFilter = 1;
            View.FindControl.Period = 7;
            View.FindControl.EndDate = DateTime.Now;

            // The search reads the filter values set just above, so it must come after them.
            SearchRecords();
            base.InitializeData();
        }

        #region Methods

        void AddEventHandlers()
        {
            View.FindControl.Search += FindControl_Search;            
            View.Grid.Resend += Grid_Resend;
        }

        void RemoveEventHandlers()
        {
            View.FindControl.Search -= FindControl_Search;
            View.Grid.Resend -= Grid_Resend;

        }


        void FindControl_Search(object sender, EventArgs e)
        {
            SearchRecords();
        }

        void Grid_Resend(DorlaBex.Service.Common.DTO.CommunicationLog log)
        {
            if (log == null)
                return;

            // The send is a blocking service call on the UI thread; the grid is not refreshed
            // afterwards.
            var response = Qualetec.DorlaBex.Proxy.Agent.CompanyService.SendSMS(new Qualetec.DorlaBex.Service.Common.Request.SendSMSRequest
            {
                Message = CreateMessage(log)
            });

            if (!response.Success)
            {
                Qualetec.Windows.ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                return;
            }

            Qualetec.Windows.ApplicationManager.MessageShow("Message sent successfully.", "Qualetec workshop");
        }

        DorlaBex.Service.Common.SMS.SMSMessage CreateMessage(DorlaBex.Service.Common.DTO.CommunicationLog log)
        {
            var message = new DorlaBex.Service.Common.SMS.SMSMessage();
            message.To = new string[] { log.Destination };
            // The log stores the body as bytes, so it is turned back into text for the new
            // message.
            message.Message = Windows.Common.Utilities.BytesToString(log.Message);
            return message;
        }

        void SearchRecords()
        {
            _items.Clear();
            // Cancelling the older load keeps its remaining batches out of the list that was just
            // cleared.
            if (_subscription != null)
                _subscription.Dispose();
            // SubscribeOn runs the lazy paging below on the pool; ObserveOn uses the context
            // captured here, normally the UI thread, so AddRange touches the grid safely. Buffer
            // delivers up to 1000 records per batch and flushes a smaller final batch on
            // completion.
            _subscription = GetAllRecords()
                  .ToObservable<DorlaBex.Service.Common.DTO.CommunicationLog>()
                  .SubscribeOn(Scheduler.Default)
                  .ObserveOn(SynchronizationContext.Current)
                  .Buffer(1000)
                  .Subscribe
                  (
                     (IList<DorlaBex.Service.Common.DTO.CommunicationLog> data) =>                                                                   // as data arrives, add it to the observable list
                     {
                         _items.AddRange(data);
                     }
                     , (Exception ex) =>                                                                      // error handling
                     {
                         Qualetec.Windows.ApplicationManager.MessageShowWarning(ex.Message, "Warning");
                     }
                     , onCompleted                                                                            // do on completion
                   );

        }

        void onCompleted()
        {
            if (_items == null)
                return;   // the screen closed while a load ran: the load completes on a pool thread after Dispose
            View.Title = string.Format(string.Format("{0} ({1})", ViewTextHeaderName, _items.Count));
        }

        /// <summary>
        /// Iterator: nothing is requested until the observable enumerates it. With 2500 matching
        /// rows it fetches pages of 1000, 1000 and 500, then a fourth request at Skip 3000 that
        /// returns no rows ends the loop.
        /// </summary>
        IEnumerable<DorlaBex.Service.Common.DTO.CommunicationLog> GetAllRecords()
        {
            Qualetec.DorlaBex.Service.Common.Request.FindCommunicationLogRequest request = new Qualetec.DorlaBex.Service.Common.Request.FindCommunicationLogRequest()
            {
                DatePeriod = this.View.FindControl.Period,
                FilterDateType = this.View.FindControl.DateTypeFilter,
                StartDate = this.View.FindControl.StartDate,
                EndDate = this.View.FindControl.EndDate,
                Paging = new Paging() { Take = 1000 }
            };

            Qualetec.DorlaBex.Service.Common.Response.FindCommunicationLogResponse response = null;

            do // repeat until there are no more rows
            {
                response = Qualetec.DorlaBex.Proxy.Agent.CompanyService.FindCommunicationLog(request);

                if (response.Success)
                {
                    foreach (Qualetec.DorlaBex.Service.Common.DTO.CommunicationLog record in response.CommunicationLogs)
                        yield return record;

                    // The next request starts where this page ended.
                    request.Paging.Skip += request.Paging.Take;
                }
                else
                    throw new Exception(response.Message);

            } while (response != null && response.CommunicationLogs.Any());


        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
                if (_subscription != null)
                    _subscription.Dispose();
                _items = null;
            }
            base.Dispose(disposing);
        }

    }
}
