/*
 * The product list of the add-line-item screen. The products are loaded from the server when the
 * list is first shown; the rows the user selects come back as line items carrying the product's
 * values (same-named properties), its id and its default supplier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.View;

namespace Qualetec.Windows.Presentation.LineItem.Controls
{
    public class ProductSelectionGrid : System.Windows.Forms.UserControl, ISelectedControl<DorlaBex.Service.Common.DTO.LineItem>
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public ProductSelectionGrid()
        {
            Controls.Add(_grid);
            _grid.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
            _grid.DataBindingComplete += (s, e) => { if (DataBindingComplete != null) DataBindingComplete(this, e); };
        }

        public event EventHandler SelectionChanged;
        public event EventHandler DataBindingComplete;

        public bool EnableControl { set { _grid.Enabled = value; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var response = Agent.ProductService.FindProductItem(new FindProductItemRequest());
            if (response.Success)
                _grid.DataSource = response.Products.Where(p => !p.IsDiscontinued).ToList();
        }

        public IList<DorlaBex.Service.Common.DTO.LineItem> GetSelectedRecords()
        {
            return _grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<ProductItem>().Select(ToLineItem).ToList();
        }

        private static DorlaBex.Service.Common.DTO.LineItem ToLineItem(ProductItem product)
        {
            var lineItem = new DorlaBex.Service.Common.DTO.LineItem();
            var source = TypeDescriptor.GetProperties(product);
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(lineItem))
            {
                var from = source[p.Name];
                if (from != null && p.Name != "Id" && !p.IsReadOnly)
                    p.SetValue(lineItem, from.GetValue(product));
            }
            lineItem.ProductId = product.Id;
            lineItem.SupplierId = product.DefaultSupplierId;
            lineItem.LineItemSubType = (int)TordeMex.LineItemSubType.Product;
            lineItem.Quantity = decimal.One;   // a picked product starts at one, as a custom line does
            return lineItem;
        }
    }
}
