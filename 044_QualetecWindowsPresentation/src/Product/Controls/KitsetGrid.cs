/*
 * The items of a kit.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    public class KitsetGrid : GridControl<ProductKitItem>, IKitsetGrid
    {
        public ProductKitItem SelectedProduct { get { return Selected; } }
        /// <summary>
        /// Yields at most one item: the current selection, or nothing when Selected is null.
        /// Because this is an iterator, Selected is read when the sequence is enumerated, not when
        /// the property is read.
        /// </summary>
        public IEnumerable<ProductKitItem> SelectedProducts { get { if (Selected != null) yield return Selected; } }
    }
}
