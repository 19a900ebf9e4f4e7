/*
 * Loads item categories from the product service in pages and shows them in a searchable grid,
 * then keeps that grid in step with add, edit and delete actions. A search clears the bound list,
 * cancels any running load and starts a new one. The new load fetches pages on a background
 * scheduler and adds them to the grid on the UI context in batches. Record-changed events and the
 * delete callback update the same list in place. Edit and delete are enabled only while rows are
 * present, and the bound list and event subscription are released on dispose.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Reactive.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.View.Category;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Presenter.Category
{
    public class FindCategoryPresenter : SearchPresenter<IFindCategoryView>
    {
        #region Member Variables

        ProductCommandInfo commandInfo;
        /// <summary>
        /// Bound list created by the grid; cleared by each search, filled in batches by a load and
        /// updated in place by change events and deletes.
        /// </summary>
        AsyncBindingList<ItemCategory> _categories;
        /// <summary>
        /// Kept so the record-changed subscription can be removed in RemoveEventHandlers.
        /// </summary>
        SubscriptionToken _categoryToken;
        /// <summary>
        /// Id taken from the latest record-changed event; when set, a finished load makes that row
        /// current instead of the first row.
        /// </summary>
        Guid? _currentSelectedId;
        /// <summary>
        /// Subscription of the running load; disposing it stops the paged enumeration and allows a
        /// new search to start cleanly.
        /// </summary>
        IDisposable _observer;

        /// <summary>
        /// Total reported by the service's latest successful page. It is written on the background
        /// scheduler and read once the load has finished.
        /// </summary>
        int _totalRows = 0;

        /// <summary>
        /// Number of categories handed to the grid at a time; a shorter last batch is delivered
        /// when the pages run out.
        /// </summary>
        const int BufferSize = 3000;

        #endregion Member Variables

        #region Constructor

        public FindCategoryPresenter(IFindCategoryView view)
            : base(view)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override void PreparePresenter()
        {
            _categories = View.CategoryGrid.CreateSource();
            // Edit and delete stay off until a finished load or change event shows there are rows.
            View.AllowEdit = false;
            View.AllowDelete = false;

            ViewTextHeaderName = "Manage Category";

            AddEventHandlers();
            base.PreparePresenter();
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void InitializeData()
        {
            base.InitializeData();
            SearchCategory();
        }
        protected override void OnButtonClick(object sender,ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAddCategory();
                    break;
                case ButtonType.Edit:
                    OnEditCategory();
                    break;
                case ButtonType.Delete:
                    OnDeleteCategory();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        protected override Query BuildQuery()
        {
            var query = new Query();

            // A blank name adds no criteria, so the query has no conditions.
            if (!string.IsNullOrWhiteSpace(View.FindCategoryControl.CategoryName))
            {
                query.AddQuery(new TheCriteria<string>(Operator.Containts)
                {
                    Field = "CategoryName",
                    Value = View.FindCategoryControl.CategoryName

                });
            }

            return query;
        }

        #endregion Protected Methods

        #region Private Methods

        void AddEventHandlers()
        {
            View.FindCategoryControl.Search += OnSearch;
            // Delivered on the UI thread because the handler touches the grid directly.
            _categoryToken = ObserverHelper.GetEvent<RecordChangedEvent<ItemCategory>>().Subscribe(OnCategoryChanged, ThreadOption.UIThread);
        }

        void RemoveEventHandlers()
        {
            View.FindCategoryControl.Search -= OnSearch;
            ObserverHelper.GetEvent<RecordChangedEvent<ItemCategory>>().Unsubscribe(_categoryToken);
        }

        /// <summary>
        /// Iterator, so no request is sent until the observable enumerates it. Pages of 1000 are
        /// requested with Skip raised by 1000 each time. For 2500 categories the pages hold 1000,
        /// 1000 and 500, and a fourth, empty page ends the loop.
        /// </summary>
        IEnumerable<ItemCategory> GetAllCategories()
        {

            var totalItems = 1000;

            var skip = 0;

            var doSearch = true;

            _totalRows = 0;

            var request = new FindCategoryRequest()
            {
                Paging = new Paging { Take = totalItems },
                Description = View.FindCategoryControl.CategoryName,
            };

            while (doSearch)
            {
                var response = Agent.ProductService.FindCategory(request);
                // A failed page throws, using a generic message when the response has none; the
                // error ends the load and reaches the observable's error handler.
                if (response.Success)
                {
                    skip += totalItems;
                    request.Paging.Skip = skip;

                    _totalRows = response.TotalRows;

                    // Only an empty page stops the loop, so a short page is still followed by one
                    // more request.
                    if (!response.Categories.Any())
                        doSearch = false;

                    foreach (var item in response.Categories)
                        yield return item;
                }
                else
                    throw new Exception(string.IsNullOrWhiteSpace(response.Message) ? "There was a problem loading categories" : response.Message);
            }
        }
        void OnLoadCategoryCompleted()
        {
            // Runs after completion, error or disposal, so the count is the last one received and
            // may be zero.
            var totalRows = _totalRows;

            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, totalRows));

            View.AllowEdit = totalRows > 0;
            View.AllowDelete = totalRows > 0;

            // The row from the latest change event is preferred over the first row.
            if (_currentSelectedId != null)
                View.CategoryGrid.CurrentRow = _currentSelectedId.Value;
            else
                View.CategoryGrid.SelectFirstRow();
        }
        void OnCategoryChanged(RecordChangedEventArgs<ItemCategory> args)
        {
            // Changes outside the current search are ignored, so the list only holds records that
            // match the filter.
            if (WithinTheCriteria(args.Records.AsQueryable()))
            {
                // Records the id so the row stays current after this update and after a later
                // load.
                _currentSelectedId = args.Records.FirstOrDefault().Id;

                View.CategoryGrid.BeginDataBinding();
                SyncrhonizeList(_categories, args.Records, args.RecordState);
                View.CategoryGrid.EndDataBinding();
                View.CategoryGrid.CurrentRow = _currentSelectedId.Value;

                View.AllowEdit = _categories.Any();
                View.AllowDelete = _categories.Any();
            }
        }

        void OnAddCategory()
        {
            try
            {
                ApplicationManager.ApplicationBusy(false);
                ApplicationManager.Manager<ICategoryManager>().Execute(new AddCommand());
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        void OnEditCategory()
        {
            try
            {
                ApplicationManager.ApplicationBusy(false);
                var category = View.CategoryGrid.SelectedItemCategory;

                ApplicationManager
                    .Manager<ICategoryManager>()
                    .Execute(new EditCommand(new CategoryCommandInfo() { UniqueId = category.Id }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        void OnDeleteCategory()
        {
            var category = View.CategoryGrid.SelectedItemCategory;
            // Nothing happens when no row is selected or the answer is anything other than Yes.
            if (category != null && ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", "Delete Category") == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(false);

                    ApplicationManager
                        .Manager<ICategoryManager>()
                        .Execute(new DeleteCommand(category.Id),
                        service =>
                        {
                        // Passed to the manager as the delete action; the grid row is removed only
                        // when the service reports success, otherwise a warning shows the service
                        // message.
                        var response = Agent.ProductService.DeleteCategory(new DeleteCategoryRequest()
                        {
                            CategoryId = category.Id

                        });

                        if (response.Success)
                        {
                            try
                            {
                                View.CategoryGrid.BeginDataBinding();
                                SyncrhonizeList(_categories, new [] { category }, RecordState.Delete);
                            }
                            finally
                            {
                                View.CategoryGrid.EndDataBinding();
                            }
                        }
                        else
                            ApplicationManager.MessageShowWarning(response.Message, "Unable to delete Category");
                        });


                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                    // Runs whether or not the delete went through, so the buttons match what the
                    // list holds.
                    View.AllowEdit = _categories.Any();
                    View.AllowDelete = _categories.Any();
                }
            }
        }

        void OnSearch(object sender, EventArgs e)
        {
            SearchCategory();
        }

        void SearchCategory()
        {
            // Clearing first, then disposing the old load, stops rows from an earlier search from
            // mixing with the new results; the old load's Finally still runs its completion step.
            _categories.Clear();
            DisposeObserver();
            OnSearchCategories();
        }

        void OnSearchCategories()
        {
            // Pages are enumerated on the default scheduler, grouped into batches of BufferSize
            // and moved to the calling thread's synchronization context. For 7000 categories the
            // grid receives batches of 3000, 3000 and 1000.
            _observer = GetAllCategories()
                .ToObservable(System.Reactive.Concurrency.Scheduler.Default)
                .Buffer(BufferSize)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Finally(() =>
                {
                    // Runs on completion, on error and when the subscription is disposed, so the
                    // header and buttons are always refreshed.
                    OnLoadCategoryCompleted();
                })
                .Subscribe((data) =>
                {
                    try
                    {
                        // Each batch is added inside one binding bracket, so the grid is refreshed
                        // once per batch and not once per item.
                        _categories.BeginBinding();
                        _categories.AddRange(data);
                    }
                    finally
                    {
                        _categories.EndBinding();
                    }
                }, ex =>
                {
                    // Errors from the service pages arrive here and are shown as a warning; any
                    // rows already added stay in the grid.
                    ApplicationManager.MessageShowWarning(ex.Message, "Unable to load categories");
                });
        }

        void DisposeObserver()
        {
            if (_observer != null)
            {
                _observer.Dispose();
                _observer = null;
            }
        }

        #endregion Private Methods

        #region IDispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed and the load disposed before the list is cleared, so no
                // event or batch reaches a null list.
                RemoveEventHandlers();
                DisposeObserver();
                commandInfo = null;
                _categories = null;
                _categoryToken = null;
            }
            base.Dispose(disposing);
        }
        #endregion IDispose

    }
}
