/*
 * Lists SMS templates in a grid, with a search by name and add, edit and delete through the
 * template manager. Templates load page by page on a background scheduler in batches of 100 that
 * are applied on the UI context; when the load ends, OnLoadCompleted enables editing and restores
 * the selection. Changes published anywhere as RecordChangedEvent for SmsTemplate arrive on the UI
 * thread and are merged into the list by OnTemplateChanged. Delete publishes such an event itself,
 * so a removal reaches the grid by that route. The event subscription made in PreparePresenter is
 * removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;

namespace Qualetec.Windows.Presenter.SMS
{
    public class ManageSmsTemplatePresenter : Qualetec.Windows.Common.Presenter.SearchPresenter<Qualetec.Windows.View.SMS.IManageSmsView>
    {
        Qualetec.Windows.CommandInfos.ICommandInfo commandInfo;

        /// <summary>
        /// Grid-bound list that OnSearchTemplates fills and OnTemplateChanged keeps in step.
        /// </summary>
        Qualetec.Windows.Controls.AsyncBindingList<DorlaBex.Service.Common.DTO.SmsTemplate> _templates = null;
        /// <summary>
        /// Id of the template last changed through the event, reselected after a reload or a sync.
        /// </summary>
        Guid? _currentSelectedId = null;
        /// <summary>
        /// Row count from the most recent page response; OnLoadCompleted uses it to enable edit and
        /// delete.
        /// </summary>
        int _totalRows = 0;
        /// <summary>
        /// Token for the event subscription; RemoveEventHandlers needs it to unsubscribe.
        /// </summary>
        SubscriptionToken _templateToken;

        public ManageSmsTemplatePresenter(Qualetec.Windows.Commands.Command command, Qualetec.Windows.CommandInfos.ICommandInfo commandInfo)
            :base(command.FormBuilder.Form as Qualetec.Windows.View.SMS.IManageSmsView)

        {
            this.commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            // The list has to exist before the search or the change handler uses it. Edit and
            // delete stay off until a load finds rows.
            _templates = View.TemplateGrid.CreateSource();
            View.TemplateGrid.AllowDelete = false;
            View.TemplateGrid.AllowEdit = false;
            ViewTextHeaderName = "Manage SMS Templates";
            AddEventHandlers();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            OnSearchTemplates();
            base.InitializeData();
        }

        protected override void OnButtonClick(object sender, Qualetec.Windows.Controls.Button.ButtonType buttonType)
        {

            // Add, Edit and Delete are handled here; every other button type goes to the base
            // presenter.
            switch (buttonType)
            {
                case Windows.Controls.Button.ButtonType.Add:
                    AddTemplate();
                    break;
                case Windows.Controls.Button.ButtonType.Edit:
                    EditTemplate();
                    break;
                case Windows.Controls.Button.ButtonType.Delete:
                    DeleteTemplate();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        protected override Query BuildQuery()
        {
            Query query = new Query();
            List<Criteria> criterias = new List<Criteria>();

            // A blank or whitespace-only name adds no criterion.
            if(!string.IsNullOrWhiteSpace(View.FindTemplateControl.TemplateName))
                criterias.Add(new TheCriteria<string>(Operator.Contains) { Field = "TemplateName", Value = View.FindTemplateControl.TemplateName });

            return query;
        }

        #region Methods

        #region Event Handlers

        void AddEventHandlers()
        {
            View.FindTemplateControl.Search += FindTemplateControl_Search;
            // ThreadOption.UIThread makes OnTemplateChanged run on the UI thread, where it changes
            // the grid.
            _templateToken = ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.SmsTemplate>>()
                                           .Subscribe(OnTemplateChanged, ThreadOption.UIThread);
        }

        void RemoveEventHandlers()
        {
            View.FindTemplateControl.Search -= FindTemplateControl_Search;

            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.SmsTemplate>>().Unsubscribe(_templateToken);
        }

        void FindTemplateControl_Search(object sender, EventArgs e)
        {
            OnSearchTemplates();
        }

        #endregion

        void OnSearchTemplates()
        {
            _templates.Clear();
            // Buffer groups records on the background thread, and ObserveOn then hands each batch
            // of up to 100 to the captured context. Finally runs after completion or after an
            // error, so OnLoadCompleted runs either way. The subscription is not stored, so this
            // load cannot be cancelled.
            GetAllTemplates()
                   .ToObservable<DorlaBex.Service.Common.DTO.SmsTemplate>(Scheduler.Default)                // operating on background thread
                   .Buffer(100)
                   .ObserveOn(SynchronizationContext.Current)                                                  // publish operation to main thread
                   .Finally(() =>
                   {
                       // on final once we have all the data then do something
                       OnLoadCompleted();
                   })
                   .Subscribe
                        (
                           (IList<DorlaBex.Service.Common.DTO.SmsTemplate> data) =>       // as data arrives, add it to the observable list
                           {
                               _templates.AddRange(data);
                           },
                           (Exception ex) =>
                           {
                               ApplicationManager.MessageShowWarning(ex.Message, "Qualetec workshop");
                           }
                         );

        }

        /// <summary>
        /// Lazy iterator paging by 1000, with the name filter passed to the service. For 250
        /// matching templates, the first call returns 250 and moves Skip to 1000; the second call
        /// returns none and ends the loop.
        /// </summary>
        IEnumerable<DorlaBex.Service.Common.DTO.SmsTemplate> GetAllTemplates()
        {
            Qualetec.DorlaBex.Service.Common.Request.FindSmsTemplateRequest request = new Qualetec.DorlaBex.Service.Common.Request.FindSmsTemplateRequest()
            {
                Paging = new Paging { Take = 1000, Skip = 0 },
                TemplateName = this.View.FindTemplateControl.TemplateName
            };

            Qualetec.DorlaBex.Service.Common.Response.FindSmsTemplateResponse response = null;

            do // repeat until there are no more rows
            {
                response = Qualetec.DorlaBex.Proxy.Agent.CompanyService.FindSmsTemplate(request);

                if (!response.Success)
                    throw new Exception(response.Message);

                request.Paging.Skip += request.Paging.Take;
                // Overwritten on every page, so after the loop it holds the last response's total.
                _totalRows = response.TotalRows;

                foreach (DorlaBex.Service.Common.DTO.SmsTemplate record in response.SmsTemplates)
                    yield return record;

            } while (response != null && response.Success && response.SmsTemplates.Any());

        }


        void OnLoadCompleted()
        {
            // _totalRows was written on the background thread. It is read here only after every
            // page has been fetched.
            View.TemplateGrid.AllowEdit = (_totalRows > 0);
            View.TemplateGrid.AllowDelete = (_totalRows > 0);

            // If a change event has given an id, that row is reselected; otherwise the first row
            // is selected.
            if (_currentSelectedId.HasValue)
                View.TemplateGrid.CurrentRow = _currentSelectedId.Value;
            else
                View.TemplateGrid.SelectFirstRow();

            View.TemplateGrid.EndDataBinding();
        }

        void AddTemplate()
        {
            ApplicationManager.Manager<Qualetec.Windows.Manager.Contracts.ISMSTemplateManager>().Execute(
                  new Qualetec.Windows.Common.Commands.AddCommand(SavingType.ForwardOnly, FormModal.Dialog, new Common.CommandInfos.CommandSmsTemplateInfo())

                );
        }

        void EditTemplate()
        {
            var record = View.TemplateGrid.SelectedSMSTemplate;
            if (record == null) return;

            // try/finally clears the busy state even when the edit command throws.
            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<Qualetec.Windows.Manager.Contracts.ISMSTemplateManager>().Execute(
                      new Qualetec.Windows.Common.Commands.EditCommand(new Common.CommandInfos.CommandSmsTemplateInfo() { UniqueId = record.Id })
                   );
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        void DeleteTemplate()
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);
                var selected = View.TemplateGrid.SelectedSMSTemplate;
                if (selected != null)
                {

                    // The confirmation and the service call run inside the callback given with the
                    // delete command. A No answer sends nothing.
                    ApplicationManager.Manager<Qualetec.Windows.Manager.Contracts.ITemplateManager>().Execute(

                        new Qualetec.Windows.Common.Commands.DeleteCommand(selected.Id)
                        , new Windows.Common.Manager.ExecuteService<Qualetec.DorlaBex.Proxy.Agent>(

                             (o) =>
                             {
                                 if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Qualetec workshop") == global::System.Windows.Forms.DialogResult.Yes)
                                 {
                                     var response = Qualetec.DorlaBex.Proxy.Agent.CompanyService.DeleteSmsTemplate(new Qualetec.DorlaBex.Service.Common.Request.DeleteSmsTemplateRequest
                                     {
                                         SmsTemplateId = selected.Id

                                     });

                                     if (response.Success)
                                     {
                                         try
                                         {
                                             View.TemplateGrid.BeginDataBinding();
                                             // Publishing a Remove event lets every subscriber,
                                             // this presenter included through OnTemplateChanged,
                                             // drop the record. The finally ends data binding even
                                             // if a handler throws.
                                             ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.SmsTemplate>>().Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.SmsTemplate>(new DorlaBex.Service.Common.DTO.SmsTemplate[] { selected }, RecordState.Remove));
                                         }
                                         finally
                                         {
                                             View.TemplateGrid.EndDataBinding();
                                         }
                                     }
                                     else
                                     {
                                         ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                                     }
                                 }
                             }

                           )

                     );
                }
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        #region Event Handlers

        void OnTemplateChanged(RecordChangedEventArgs<DorlaBex.Service.Common.DTO.SmsTemplate> args)
        {
            // Records outside the current search criteria are ignored, so the list keeps showing
            // only matching templates.
            if (WithinTheCriteria<DorlaBex.Service.Common.DTO.SmsTemplate>(args.Records.AsQueryable<DorlaBex.Service.Common.DTO.SmsTemplate>()))
            {
                // The first changed record's id is remembered for reselection here and in later
                // loads.
                _currentSelectedId = args.Records.FirstOrDefault().Id;
                View.TemplateGrid.BeginDataBinding();
                // Applies the add, update or remove state to _templates while grid binding is
                // suspended.
                SyncrhonizeList(_templates, args.Records, args.RecordState);
                View.TemplateGrid.EndDataBinding();

                View.TemplateGrid.CurrentRow = _currentSelectedId.Value;
                // Edit and delete follow what the list now holds, not the earlier _totalRows.
                View.TemplateGrid.AllowEdit = _templates.Any();
                View.TemplateGrid.AllowDelete = _templates.Any();
            }
        }

        #endregion

        #endregion

        #region Disposal

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached only on an explicit dispose. The token is cleared in
                // either case.
                RemoveEventHandlers();
            }

            _templateToken = null;
            base.Dispose(disposing);
        }
        #endregion
    }
}
