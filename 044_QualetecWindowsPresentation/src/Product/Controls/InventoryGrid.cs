/*
 * The stock items with their available quantity and an editable new quantity. The stock items are
 * loaded from the product service when the grid is first shown; DefaultSelectedStock picks the row
 * to start on. StockAdjustments lists the rows given a new quantity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    /// <summary>
    /// Stock adjustment grid fed from a BindingList: any change to the list rebuilds all rows
    /// through Fill unless a binding batch is open, and EndDataBinding then rebuilds once. Each row
    /// keeps its product in Tag, which StockAdjustments and SelectDefault read back. User edits to
    /// cells are passed on as ValueChanged; changes made while the grid is rebuilt are not.
    /// </summary>
    public class InventoryGrid : UserControl, IInventoryGrid
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        private BindingList<ProductItemSummary> _source;
        /// <summary>
        /// Guid.Empty until DefaultSelectedStock is set.
        /// </summary>
        private Guid _defaultSelected;
        /// <summary>
        /// While set, this suppresses both ValueChanged and rebuilds driven by list changes.
        /// </summary>
        private bool _binding;

        public InventoryGrid()
        {
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Code", HeaderText = "Code", ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Description", HeaderText = "Description", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Available", HeaderText = "Qty available", ReadOnly = true });
            // The only editable column; it starts empty in each row.
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "NewQuantity", HeaderText = "New quantity", ValueType = typeof(decimal) });
            _grid.CellValueChanged += (s, e) => { if (!_binding && ValueChanged != null) ValueChanged(this, EventArgs.Empty); };
            Controls.Add(_grid);
        }

        public event EventHandler ValueChanged;

        public BindingList<ProductItemSummary> CreateSource()
        {
            _source = new BindingList<ProductItemSummary>();
            // Every list change rebuilds the whole grid, so batch adds between BeginDataBinding
            // and EndDataBinding.
            _source.ListChanged += (s, e) => { if (!_binding) Fill(); };
            return _source;
        }

        public IList<StockAdjustment> StockAdjustments
        {
            get
            {
                // Commits a cell still being edited so its value is counted.
                _grid.EndEdit();
                decimal quantity = 0;
                // Rows whose new quantity is blank or not a decimal are skipped: 12.5 gives an
                // adjustment of 12.5, and a blank cell gives none. Where and Select run row by row
                // inside ToList, so Select reads the quantity parsed for the same row.
                return _grid.Rows.Cast<DataGridViewRow>()
                    .Where(r => decimal.TryParse(Convert.ToString(r.Cells["NewQuantity"].Value), out quantity))
                    .Select(r => new StockAdjustment { Id = ((ProductItemSummary)r.Tag).Id, NewQuantity = quantity })
                    .ToList();
            }
        }

        /// <summary>
        /// Applied now and again after each Fill, so it may be set before the rows exist.
        /// </summary>
        public Guid DefaultSelectedStock { set { _defaultSelected = value; SelectDefault(); } }

        public void BeginDataBinding() { _binding = true; }

        public void EndDataBinding() { _binding = false; Fill(); }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Loads only when no source was created before the first load; a failed or empty
            // response leaves the grid empty.
            if (_source == null)
            {
                CreateSource();
                var response = Agent.ProductService.FindProductSummary(new FindProductSummaryRequest
                {
                    ProductTypeIds = new[] { (int)TordeMex.ProductType.Inventory }
                });
                if (response.Success && response.Products != null)
                {
                    BeginDataBinding();
                    foreach (var product in response.Products) _source.Add(product);
                    EndDataBinding();
                }
            }
        }

        private void Fill()
        {
            if (_source == null) return;
            _binding = true;
            _grid.Rows.Clear();
            foreach (var product in _source)
            {
                var index = _grid.Rows.Add(product.ProductCode, product.Description, product.QtyAvailable, null);
                _grid.Rows[index].Tag = product;
            }
            _binding = false;
            // Reapplies the default row after the rebuild.
            SelectDefault();
        }

        private void SelectDefault()
        {
            var row = _grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((ProductItemSummary)r.Tag).Id == _defaultSelected);
            // When no row matches, the current cell is left as it is.
            if (row != null) _grid.CurrentCell = row.Cells["NewQuantity"];
        }
    }
}
