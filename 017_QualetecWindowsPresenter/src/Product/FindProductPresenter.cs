/*
 * Finds products by code, name, supplier, supplier item number, category and type (FindProductSummary,
 * paged 1000 at a time) and opens the add/edit product screens; Delete removes the selected product
 * through DeleteProductItem. Product changes elsewhere are merged into the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presenter.Product
{
    public class FindProductPresenter : SearchPresenter<IFindProductView>
    {
        /// <summary>
        /// Optional; when present, its ProductType preselects the type filter.
        /// </summary>
        ProductCommandInfo commandInfo;
        /// <summary>
        /// The grid's binding source, filled by SearchProduct and updated in place by deletes and
        /// change events.
        /// </summary>
        AsyncBindingList<ProductItemSummary> _products;
        /// <summary>
        /// Kept so Dispose can unsubscribe from product change events.
        /// </summary>
        SubscriptionToken _productToken;

        public FindProductPresenter(IFindProductView view, ProductCommandInfo commandInfo)
            : base(view)
        {
            this.commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            _products = View.ProductGrid.CreateSource();
            // Edit and Delete stay disabled until a search has put rows in the list.
            View.AllowEdit = false;
            View.AllowDelete = false;
            ViewTextHeaderName = "Manage Product";
            // With a command type other than None, the type criterion is filled before any search
            // reads the criteria, so results are limited to that type.
            if (commandInfo != null && commandInfo.ProductType != TordeMex.ProductType.None)
                View.FindProductControl.ProductTypeId = (int)commandInfo.ProductType;

            View.FindProductControl.Search += OnSearch;
            View.FindProductControl.Clear += OnClear;
            // Changes published by any product screen are handled on the UI thread, because the
            // handler touches the grid.
            _productToken = ObserverHelper.GetEvent<RecordChangedEvent<ProductItem>>().Subscribe(OnProductChanged, ThreadOption.UIThread);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Loads the first results with whatever criteria are already set, including the
            // preselected type.
            SearchProduct();
            View.FindProductControl.SetInitialFocus();
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    // Adding opens the product manager's add screen; the new product reaches this
                    // list through OnProductChanged, not here.
                    ApplicationManager.Manager<IProductManager>().Execute(new AddCommand());
                    break;
                case ButtonType.Edit:
                    OnEditProduct();
                    break;
                case ButtonType.Delete:
                    OnDeleteProduct();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        /// <summary>
        /// Only code and name go into this query, each as a contains match; blank or whitespace
        /// fields add nothing, so an empty form gives an empty query.
        /// </summary>
        protected override Query BuildQuery()
        {
            var query = new Query();
            var criteria = View.FindProductControl;
            if (!string.IsNullOrWhiteSpace(criteria.ProductCode))
                query.AddQuery(new TheCriteria<string>(Operator.Containts) { Field = "ProductCode", Value = criteria.ProductCode });
            if (!string.IsNullOrWhiteSpace(criteria.ProductName))
                query.AddQuery(new TheCriteria<string>(Operator.Containts) { Field = "Description", Value = criteria.ProductName });
            return query;
        }

        void OnSearch(object sender, EventArgs e)
        {
            SearchProduct();
        }

        void OnClear(object sender, EventArgs e)
        {
            var criteria = View.FindProductControl;
            // Resets every criterion, including a type preset from the command. The list itself is
            // only reloaded on the next search.
            criteria.ProductCode = criteria.ProductName = criteria.SupplierName = criteria.SupplierItemNumber = "";
            criteria.CategoryId = null;
            criteria.ProductTypeId = null;
        }

        void SearchProduct()
        {
            var criteria = View.FindProductControl;
            // An unset type sends null rather than an empty array. Blank text fields are passed as
            // they are.
            var request = new FindProductSummaryRequest
            {
                Paging = new Paging { Take = 1000 },
                ProductCode = criteria.ProductCode,
                Description = criteria.ProductName,
                Supplier = criteria.SupplierName,
                SupplierItemNumber = criteria.SupplierItemNumber,
                CategoryId = criteria.CategoryId,
                ProductTypeIds = criteria.ProductTypeId.HasValue ? new[] { criteria.ProductTypeId.Value } : null
            };
            var found = new List<ProductItemSummary>();
            int totalRows = 0;
            // Reads pages of 1000 until the server returns an empty page. For example, 2500
            // matches arrive as 1000, 1000 and 500, and a fourth call with Skip 3000 ends the
            // loop.
            while (true)
            {
                var response = Agent.ProductService.FindProductSummary(request);
                // A failure stops paging, and the rows read so far are still shown; if the first
                // call fails, the list is emptied and the header shows 0.
                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to load products");
                    break;
                }
                // Taken from the latest successful response, so the header shows the server's
                // count, not found.Count.
                totalRows = response.TotalRows;
                if (response.Products == null || !response.Products.Any())
                    break;
                found.AddRange(response.Products);
                // Skip grows by Take after each page: 0, 1000, 2000 and so on.
                request.Paging.Skip += request.Paging.Take;
            }
            try
            {
                // Clear and AddRange are bracketed so the grid refreshes once; the finally block
                // ends binding even if AddRange throws.
                _products.BeginBinding();
                _products.Clear();
                _products.AddRange(found);
            }
            finally
            {
                _products.EndBinding();
            }
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, totalRows));
            // Edit and Delete depend only on the list having rows; a row is selected right after.
            View.AllowEdit = _products.Any();
            View.AllowDelete = _products.Any();
            View.ProductGrid.SelectFirstRow();
        }

        void OnEditProduct()
        {
            // Without a selected row the button does nothing.
            var product = View.ProductGrid.SelectedProduct;
            if (product == null)
                return;
            // Both ids are the summary's Id, and the type is cast from its numeric ProductTypeId.
            ApplicationManager.Manager<IProductManager>().Execute(new EditCommand(new ProductCommandInfo
            {
                UniqueId = product.Id,
                ProductItemId = product.Id,
                ProductType = (TordeMex.ProductType)product.ProductTypeId
            }));
        }

        void OnDeleteProduct()
        {
            var product = View.ProductGrid.SelectedProduct;
            // Any answer other than Yes, including Cancel, leaves the product in place.
            if (product == null || ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", "Delete Product") != System.Windows.Forms.DialogResult.Yes)
                return;
            // The delete runs inside the manager's Execute callback, and the row leaves the list
            // only when the server reports success.
            ApplicationManager.Manager<IProductManager>().Execute(new DeleteCommand(product.Id), service =>
            {
                var response = Agent.ProductService.DeleteProductItem(new DeleteProductItemRequest { ProductId = product.Id });
                if (response.Success)
                {
                    try
                    {
                        View.ProductGrid.BeginDataBinding();
                        SyncrhonizeList(_products, new[] { product }, RecordState.Delete);
                    }
                    finally
                    {
                        View.ProductGrid.EndDataBinding();
                    }
                }
                else
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to delete product");
            });
            // The buttons are re-evaluated once Execute returns.
            View.AllowEdit = _products.Any();
            View.AllowDelete = _products.Any();
        }

        void OnProductChanged(RecordChangedEventArgs<ProductItem> args)
        {
            // Ids of every record in the event; a multi-record event is handled as one batch.
            var ids = args.Records.Select(r => r.Id).ToArray();
            // Deleted products are dropped from rows already listed, with no server call; ids not
            // in the list are ignored.
            if (args.RecordState == RecordState.Delete)
            {
                SyncrhonizeList(_products, _products.Where(p => ids.Contains(p.Id)).ToArray(), RecordState.Delete);
                return;
            }
            // Other changes are re-read as summaries, with Take set to the number of ids so one
            // page covers them all.
            var response = Agent.ProductService.FindProductSummary(new FindProductSummaryRequest { ProductIds = ids, Paging = new Paging { Take = ids.Length } });
            // A failed lookup, a null result, or summaries that fail WithinTheCriteria leave the
            // list as it is.
            if (!response.Success || response.Products == null || !WithinTheCriteria(response.Products.AsQueryable()))
                return;
            View.ProductGrid.BeginDataBinding();
            // EditData is used when any changed id is already listed, otherwise Added. An edit of
            // a listed product updates its row, and a new product is appended.
            SyncrhonizeList(_products, response.Products, _products.Any(p => ids.Contains(p.Id)) ? RecordState.EditData : RecordState.Added);
            View.ProductGrid.EndDataBinding();
            // Selects the row of the first changed id.
            View.ProductGrid.CurrentRow = ids[0];
            View.AllowEdit = _products.Any();
            View.AllowDelete = _products.Any();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the search control handlers and the change subscription so a disposed
                // presenter no longer reacts. It then drops its references.
                View.FindProductControl.Search -= OnSearch;
                View.FindProductControl.Clear -= OnClear;
                ObserverHelper.GetEvent<RecordChangedEvent<ProductItem>>().Unsubscribe(_productToken);
                commandInfo = null;
                _products = null;
            }
            base.Dispose(disposing);
        }
    }
}
