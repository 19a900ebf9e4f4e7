/*
 * The price-book list; several rows can be selected at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Plugins.Supplier.Controls
{
    public class ProductPriceBookGrid : GridControl<ProductPriceBookSummary>, IProductPriceBookGrid
    {
        public ProductPriceBookGrid()
        {
            // Several rows can be selected at once, and SelectedProductPriceBooks returns all of
            // them.
            GridResult.MultiSelect = true;
        }

        public IEnumerable<ProductPriceBookSummary> SelectedProductPriceBooks
        {
            // Rows whose bound item is null or not a ProductPriceBookSummary are dropped; ToList
            // takes a copy, so later selection changes do not alter the result.
            get { return GridResult.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<ProductPriceBookSummary>().ToList(); }
        }
    }
}
