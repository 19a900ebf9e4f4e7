/*
 * The "Price Books" page of the add-line-item screen: product criteria above the price-book list.
 * Setup hands the control to its controller, which loads the list and makes the selected rows line items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Plugins.Supplier.Controllers;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View.Product;

namespace Qualetec.Plugins.Supplier.Controls
{
    public class LineItemPriceBookControl : QualetecControl, ILineItemPriceBookControl
    {
        private readonly FindProductControl _find = new FindProductControl { Dock = DockStyle.Top };
        private readonly ProductPriceBookGrid _grid = new ProductPriceBookGrid { Dock = DockStyle.Fill };
        private LineItemPriceBookController _controller;

        public LineItemPriceBookControl()
        {
            Name = "LineItemPriceBookControl";
            Controls.Add(_grid);
            Controls.Add(_find);
            _grid.GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;

        public IFindProductControl FindControl { get { return _find; } }

        public IProductPriceBookGrid PriceBookGrid { get { return _grid; } }

        public bool MultiSelect { set { _grid.GridResult.MultiSelect = value; } }

        /// <summary>The selected price-book rows as the line items they make.</summary>
        public IList<LineItem> GetPriceBooksAsLineItems() { return _controller.GetPriceBooksAsLineItems(); }

        public void Setup()
        {
            _find.Setup();
            _controller = new LineItemPriceBookController(this);
        }
    }
}
