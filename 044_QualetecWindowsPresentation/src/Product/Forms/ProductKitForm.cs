/*
 * Add/edit kit product with its items; the grid's buttons are passed on as GridActionClick.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Product.Controls;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Forms
{
    /// <summary>
    /// Shares ProductFormBuilder, which creates this form for the Kit product type.
    /// </summary>
    [AutoFormSettings(Title = "Kit Product", FormBuilder = typeof(ProductFormBuilder))]
    public class ProductKitForm : ModeForm, IProductKitView
    {
        private readonly ProductKitControl _kit;
        private readonly KitsetGrid _items;

        public ProductKitForm()
        {
            _kit = Part("Kit", new ProductKitControl());
            _items = Part("Items", new KitsetGrid());
            // Passes the grid's button clicks on with all three original arguments, unlike the
            // grids that put themselves in as sender. Nothing happens when no GridActionClick
            // handler is attached.
            _items.ButtonClick += (s, t, e) => { if (GridActionClick != null) GridActionClick(s, t, e); };
        }

        public event ButtonClickEventHandler GridActionClick;

        public IProductKitControl ProductKitControl { get { return _kit; } }
        public IKitsetGrid KitsetChild { get { return _items; } }
    }
}
