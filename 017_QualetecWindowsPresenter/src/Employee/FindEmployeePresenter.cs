/*
 * Runs the employee search screen: it fetches employees matching the search control's code, name
 * and include-inactive settings in pages of 1000 on an AsynchronousTask, then shows them in the
 * grid. InitializeData and OnSearch open a grid data-binding bracket before starting the load, and
 * the completion handler closes it, updates the header count and the Edit/Delete buttons, and
 * picks the row to select. A subscription to employee RecordChangedEvent, delivered on the UI
 * thread, merges changed records into the list when they fall within the current criteria. Toolbar
 * buttons route add, edit and delete through the employee manager while the application is flagged
 * busy, and choose maps to the base Select action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Dynamic;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.View;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presenter.Employee
{
    public class FindEmployeePresenter: SearchPresenter<IFindEmployeeView>
    {
        #region -- data --
        private AsynchronousTask _task;
        private AsyncBindingList<DorlaBex.Service.Common.DTO.Employee> _employees;
        /// <summary>
        /// Id of the last changed record; after a reload it is reselected instead of the first row.
        /// </summary>
        private Guid? _currentSelectedId;
        /// <summary>
        /// Token kept so the RecordChangedEvent subscription can be removed in RemoveEventHandlers.
        /// </summary>
        private SubscriptionToken _employeeToken;
        #endregion

        #region -- constructor --

        public FindEmployeePresenter(IFindEmployeeView view) :
            base(view)
        {
           
        }
        #endregion

        #region -- methods --

        public override void PreparePresenter()
        {
            this._task = new AsynchronousTask();
            // The task and binding source are created here because AddEventHandlers and
            // InitializeData both rely on them.
            this._employees = this.View.EmployeeGrid.CreateSource();


            this.ViewTextHeaderName = "Manage Employee";
            this.View.AllowEdit = false;
            this.View.AllowDelete = false;

            this.AddEventHandlers();
            base.PreparePresenter();
        }
        protected override void InitializeData()
        {
            base.InitializeData();
            this.View.EmployeeGrid.BeginDataBinding();
            this._task.TaskAsyncGet<int>(this.PopulateEmployees);
        }
        protected override System.Linq.Dynamic.Query BuildQuery()
        {
            // With code "E1" and name "jo" the query reads EmployeeCode contains "E1" AND
            // (FirstName contains "jo" OR LastName contains "jo").
            var query = new Query();
            if (!string.IsNullOrWhiteSpace(this.View.SearchControl.EmployeeCode))
                query.AddQuery(new TheCriteria<string>(Operator.Contains) { Field = "EmployeeCode", Value = this.View.SearchControl.EmployeeCode });
          
            if (!string.IsNullOrWhiteSpace(this.View.SearchControl.EmployeeName))
            {
                // AndAlso is inserted only when a code criterion already precedes the name group,
                // so a name-only query does not start with a connector.
                if (query.Count > 0)
                    query.AddQuery(TheCriteria<string>.AndAlso());

                query.AddQuery(TheCriteria<string>.BeginBrecket());
                query.AddQuery(new TheCriteria<string>(Operator.Contains) { Field = "FirstName", Value = this.View.SearchControl.EmployeeName });
                query.AddQuery(TheCriteria<string>.OrElse());
                query.AddQuery(new TheCriteria<string>(Operator.Contains) { Field = "LastName", Value = this.View.SearchControl.EmployeeName });
                query.AddQuery(TheCriteria<string>.EndBrecket());
            }
            return query;
        }
        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.AddEmployee:
                    this.OnAddEmployee();
                    break;
                case ButtonType.EditEmployee:
                    this.OnEditEmployee();
                    break;
                case ButtonType.DeleteEmployee:
                    this.OnDeleteEmployee();
                    break;

                case ButtonType.ChooseEmployee:
                    this.OnSelectEmployee();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }
        #endregion
 
        #region -- private, event handler --

        private void AddEventHandlers()
        {
            this._task.TaskCompleted += this.OnEmployeeLoadCompleted;
            this.View.SearchControl.Search += this.OnSearch;
            this._employeeToken = ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Employee>>().Subscribe(OnEmployeeChanged, ThreadOption.UIThread);
        }


        private void RemoveEventHandlers()
        {
            this._task.TaskCompleted -= this.OnEmployeeLoadCompleted;
            this.View.SearchControl.Search -= this.OnSearch;
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Employee>>().Unsubscribe(this._employeeToken);
        }

        /// <summary>
        /// Runs as the body of the async task; the returned count is what OnEmployeeLoadCompleted
        /// reads from UserState.
        /// </summary>
        private int PopulateEmployees()
        {
            this._employees.Clear();
            // Here skip holds the page size and take holds the running offset.
            int skip = 1000;
            int take = 0;
            int dataCount = 0;

            var paging = new Paging()
            {
                Take = skip,
                Skip = take
            };

            var request = new DorlaBex.Service.Common.Request.FindEmployeeRequest()
            {
                Paging = paging,
                EmployeeCode = this.View.SearchControl.EmployeeCode,
                EmployeeName = this.View.SearchControl.EmployeeName,
                IncludeInActive = this.View.SearchControl.IncludeInActive,
            };

            var response = DorlaBex.Proxy.Agent.AccountReceivableService.FindEmployee(request);
            if (response.Success)
            {
                dataCount = response.TotalRows;
                // The first page tells the total, which sets the number of pages: 2350 rows gives
                // ceil(2350 / 1000) = 3, so the loop below fetches two more pages at offsets 1000
                // and 2000; 0 rows gives no further requests.
                var loopTimes = (int)Math.Ceiling((double)dataCount / skip);
                this._employees.AddRange(response.Employees);
                for (int i = 0; i < loopTimes - 1; i++)
                {
                    take += skip;
                    request.Paging.Skip = take;
                    response = DorlaBex.Proxy.Agent.AccountReceivableService.FindEmployee(request);
                    if (response.Success)
                        this._employees.AddRange(response.Employees);
                    else
                    {
                        // A failed page stops loading, but the count returned is still the
                        // server's total.
                        Qualetec.Windows.ApplicationManager.MessageShowWarning(response.Message, "Unable to load employees");
                        break;
                    }
                }
            }
            else
                Qualetec.Windows.ApplicationManager.MessageShowWarning(response.Message, "Unable to load employees");
            return dataCount;
        }

        private void OnEmployeeChanged(RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Employee> args)
        {
            // Records outside the current search criteria are ignored, so the grid only changes
            // for employees it would show.
            if (this.WithinTheCriteria<DorlaBex.Service.Common.DTO.Employee>(args.Records.AsQueryable()))
            {
                this._currentSelectedId = args.Records.FirstOrDefault().Id;
                this.View.EmployeeGrid.BeginDataBinding();
                // The sync runs inside a binding bracket, and the current row is restored to the
                // changed record's id once binding ends.
                this.SyncrhonizeList(this._employees, args.Records, args.RecordState);
                this.View.EmployeeGrid.EndDataBinding();
                this.View.EmployeeGrid.CurrentRow = this._currentSelectedId.Value;
                this.View.AllowEdit = this._employees.Any();
                this.View.AllowDelete = this._employees.Any();
            }
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // While a load is running, further searches are dropped rather than queued.
            if (!this._task.IsBusy)
            {
                this.View.EmployeeGrid.BeginDataBinding();
                this._task.TaskAsyncGet<int>(this.PopulateEmployees);
            }
        }

        /// <summary>
        /// Nothing is updated and the binding bracket stays open if the task was cancelled.
        /// </summary>
        protected virtual void OnEmployeeLoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                var dataCount = (int)e.UserState;
                // For example "Manage Employee (2350)"; Edit and Delete are enabled only when the
                // count is above zero.
                this.View.HeaderText(string.Format("{0} ({1})", this.ViewTextHeaderName, dataCount));
                this.View.AllowEdit = dataCount > 0;
                this.View.AllowDelete = dataCount > 0;

                if (this._currentSelectedId != null)
                    this.View.EmployeeGrid.CurrentRow = this._currentSelectedId.Value;
                else
                    this.View.EmployeeGrid.SelectFirstRow();

                this.View.EmployeeGrid.EndDataBinding();
            }
        }
        #endregion

        # region -- private method
        private void OnAddEmployee()
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);
                // The busy flag is set only for the duration of the manager call and is cleared in
                // finally even if it throws.
                ApplicationManager.Manager<IEmployeeManager>().Execute(new AddCommand(ApplicationManager.GetFormDisplayMode(this.View as System.Windows.Forms.Form)));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }
        private void OnEditEmployee()
        {
            // Editing needs a selected row; with none, the click does nothing.
            if (this.View.EmployeeGrid.SelectedEmployee == null)
                return;

            try
            {
                ApplicationManager.ApplicationBusy(true);
                // The selected employee's id is passed through the command info so the manager
                // knows which record to open.
                ApplicationManager.Manager<IEmployeeManager>().Execute(new EditCommand(new EmployeeCommandInfo()
                {
                    UniqueId = this.View.EmployeeGrid.SelectedEmployee.Id
                }, ApplicationManager.GetFormDisplayMode(this.View as System.Windows.Forms.Form)));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }
        private void OnDeleteEmployee()
        {
            var selected = this.View.EmployeeGrid.SelectedEmployee;
            if (selected != null)
            {
                // Nothing is deleted unless the user answers Yes.
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete Employee") == DialogResult.Yes)
                {
                    try
                    {
                        ApplicationManager.ApplicationBusy(true);
                        ApplicationManager.Manager<IEmployeeManager>().Execute(new DeleteCommand(selected.Id),
                            c =>
                            {
                                // The delete request is sent from the callback handed to the
                                // manager; only a successful response removes the row from the
                                // local list.
                                var response = DorlaBex.Proxy.Agent.AccountReceivableService.DeleteEmployee(new DorlaBex.Service.Common.Request.DeleteEmployeeRequest()
                                {
                                    EmployeeId = selected.Id
                                });
                                if (response.Success)
                                {
                                    try
                                    {
                                        this.View.EmployeeGrid.BeginDataBinding();
                                        this.SyncrhonizeList(this._employees, new DorlaBex.Service.Common.DTO.Employee[] { selected }, RecordState.Delete);
                                    }
                                    finally
                                    {
                                        this.View.EmployeeGrid.EndDataBinding();
                                    }
                                }
                                else
                                {
                                    Qualetec.Windows.ApplicationManager.MessageShowWarning(response.Message, "Unable to delete employee");
                                }
                            });
                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                        // Edit and Delete are recomputed from what remains, so they turn off once
                        // the last employee is removed.
                        this.View.AllowEdit = this._employees.Any();
                        this.View.AllowDelete = this._employees.Any();
                    }
                }
            }
        }
 
        protected virtual void OnSelectEmployee()
        {
            // Choosing an employee reuses the base Select handling.
            base.OnButtonClick(this, ButtonType.Select);
        }

        #endregion

        #region -- protected --

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the task, search and record-change handlers before the references are
                // cleared.
                this.RemoveEventHandlers();
                this._task = null;
                this._employees = null;
                this._employeeToken = null;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
