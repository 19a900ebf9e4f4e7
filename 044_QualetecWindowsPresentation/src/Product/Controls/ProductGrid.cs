/*
 * The product search result; ConvertProduct is raised by the action bar's Convert button.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    public class ProductGrid : GridControl<ProductItemSummary>, IProductGrid
    {
        public ProductGrid()
        {
            // Relays the inner grid's selection changes with this control as the sender, so
            // handlers see the ProductGrid rather than GridResult.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;
        public event EventHandler BindingCompleted;
        public event EventHandler ConvertProduct;

        public ProductItemSummary SelectedProduct { get { return Selected; } }
        /// <summary>
        /// Yields at most one item, the current selection, and is empty when Selected is null.
        /// </summary>
        public IEnumerable<ProductItemSummary> SelectedProducts { get { if (Selected != null) yield return Selected; } }
        /// <summary>
        /// Write-only through the view interface; the internal getter lets RaiseConvertProduct read
        /// it.
        /// </summary>
        public bool AllowConvert { set; internal get; }
        public string ConvertProductCaption { set; internal get; }
        public TordeMex.ProductType ProductTypeId { get; set; }

        public void RefreshSelection()
        {
            GridResult.Refresh();
        }

        /// <summary>
        /// Lets the caller announce that binding has finished. BindingCompleted is raised with
        /// empty args, and only if a handler is attached.
        /// </summary>
        public void OnBindingCompleted()
        {
            if (BindingCompleted != null) BindingCompleted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called by FindProductForm's Convert action. While AllowConvert is false, or no handler
        /// is attached, pressing that button has no effect.
        /// </summary>
        internal void RaiseConvertProduct()
        {
            if (AllowConvert && ConvertProduct != null) ConvertProduct(this, EventArgs.Empty);
        }
    }
}
