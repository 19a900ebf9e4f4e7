/*
 * Links the price-book grid to the add-line-item dialog, so that picking exactly one price book
 * fills the line item from it. ApplyExtension acts only on an AddLineItemPresenter and subscribes
 * to form and presenter events. The grid control is looked up when the form is shown, by searching
 * the form's control tree by name. Grid selection changes and the presenter's DataInitializing
 * event both run the same selection logic. That logic toggles editing and commit and sets the
 * presenter's PriceBookLineItem. When the presenter is disposed, the handlers added here are
 * unhooked.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Supplier.Controls;
using TordeMex;
using Qualetec.Windows;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.LineItem;
using Qualetec.Windows.View.LineItem;
using Qualetec.Windows.View.Product;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Qualetec.Plugins.Supplier.Presenters
{
    public class AddLineItemPresenterExtension : ModePresenterExtension
    {
        private AddLineItemPresenter _presenter;
        private Form _form;
        /// <summary>
        /// Null until the form is shown, and stays null if no control of this type named
        /// LineItemPriceBookControl is found.
        /// </summary>
        private LineItemPriceBookControl _priceBookControl;
        /// <summary>
        /// Callend by the extension framework to apply the extension
        /// </summary>
        /// <param name="presenter"></param>
        public override void ApplyExtension(IPresenter presenter)
        {
            // Any other presenter type leaves the extension inactive, with no handlers attached.
            _presenter = presenter as AddLineItemPresenter;

            if (_presenter == null)
            {
                return;
            }
            _form = _presenter.View as Form;

            AddEventHanders();

        }

        private void InitializeComponenst()
        {
            // Searches all nested controls (the true argument) by name; a match of another type
            // also gives null through the as cast.
            _priceBookControl = _form.Controls.Find("LineItemPriceBookControl", true).FirstOrDefault() as LineItemPriceBookControl;

            if (_priceBookControl != null)
            {
                // Setup runs before the handler is attached, so selection events raised during
                // setup never reach OnSelectionChanged.
                _priceBookControl.Setup();
                _priceBookControl.SelectionChanged += _priceBookControl_SelectionChanged;
            }
        }

        private void AddEventHanders()
        {
            _form.Shown += _form_Shown;
            // DataInitializing reruns the selection logic, so the line item view follows the
            // grid's current selection whenever the presenter initialises data.
            _presenter.DataInitializing += _presenter_ProductInitializing;

            _presenter.Disposing += _presenter_Disposing;
        }

        private void RemoveEventHanders()
        {
            _form.Shown -= _form_Shown;
            _presenter.DataInitializing -= _presenter_ProductInitializing;
            _presenter.Disposing -= _presenter_Disposing;
        }

        private void _form_Shown(object sender, EventArgs e)
        {
            InitializeComponenst();
        }

        private void _priceBookControl_SelectionChanged(object sender, EventArgs e)
        {
            OnSelectionChanged();
        }

        private void _presenter_ProductInitializing()
        {
            OnSelectionChanged();
        }


        /// <summary>
        /// Clears the previous price-book line item first. With no selection, editing and commit
        /// are both disabled. With two or more, only editing is disabled and commit keeps its
        /// state. With exactly one, editing is enabled and that price book is copied into the view.
        /// </summary>
        private void OnSelectionChanged()
        {
            _presenter.PriceBookLineItem = null;
            if (!_priceBookControl.PriceBookGrid.SelectedProductPriceBooks.Any())
            {
                _presenter.View.LineItemControl.AllowEdit = false;
                _presenter.View.AllowCommit = false;
            }
            else if (_priceBookControl.PriceBookGrid.SelectedProductPriceBooks.Count() > 1)
            {
                _presenter.View.LineItemControl.AllowEdit = false;
            }
            else
            {
                _presenter.View.LineItemControl.AllowEdit = true;
                InitializeProductData();
            }
        }

        private void InitializeProductData()
        {
            // Only reached with exactly one selection, so FirstOrDefault returns that price book
            // here.
            var priceBook = _priceBookControl.PriceBookGrid.SelectedProductPriceBooks.FirstOrDefault();
            var lineItemView = _presenter.View.LineItemControl;
            lineItemView.CategoryId = priceBook.CategoryId;
            lineItemView.DefaultSupplierId = priceBook.SupplierId;
            lineItemView.ProductCode = priceBook.ProductCode;
            lineItemView.ProductDescription = priceBook.ProductDescription;
            // Costing, pricing and tax types are fixed to FIFO, item pricing and GST-included for
            // every price-book line, whatever the price book holds.
            lineItemView.CostingType = (int)CostingType.FIFO;
            lineItemView.PriceTypeId = (int)LineItemPricingType.Item;
            lineItemView.TaxType = (int)LineItemTaxType.GstIncluded;
            lineItemView.UnitCost = priceBook.UnitCost;
            lineItemView.UnitSell = priceBook.UnitSell;

            // Cost type is shown, but neither it nor the pricing percentage can be edited for a
            // price-book line.
            lineItemView.AllowEditPricingPercentage = false;
            lineItemView.DisplayCostType = true;
            //allEditCostType
            lineItemView.AllowEditCostType = false;

            // The presenter gets the first line item that the control builds from its selection,
            // matching the view fields set above.
            _presenter.PriceBookLineItem = _priceBookControl.GetPriceBooksAsLineItems().FirstOrDefault();
        }

        /// <summary>
        /// Asks the product service for the price book of one product id. On a failed response it
        /// shows a warning, still reads the response's product list, and returns its first entry or
        /// null.
        /// </summary>
        private ProductPriceBook GetProduct(Guid productId)
        {
            var proxy = Agent.ProductService;
            FindProductPriceBookResponse response;
            var request = new FindProductPriceBookRequest { ProductIds = new[] { productId } };
            response = proxy.FindProductPriceBook(request);
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load Product");
            }

            return response.Products.FirstOrDefault();
        }

        private void _presenter_Disposing(object sender, EventArgs e)
        {
            // Unhooks the form and presenter handlers; the grid handler is removed only if the
            // grid was found when the form was shown.
            RemoveEventHanders();
            if (_priceBookControl != null)
            {
                _priceBookControl.SelectionChanged -= _priceBookControl_SelectionChanged;
            }
        }

    }
}
