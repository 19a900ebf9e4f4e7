/*
 * Add/edit stock or non-stock product; a stock product also shows its quantities.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Product.Controls;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Forms
{
    [AutoFormSettings(Title = "Product", FormBuilder = typeof(ProductFormBuilder))]
    public class ProductForm : ModeForm, IProductView, IProductInventory
    {
        private readonly ProductControl _product;
        private readonly ProductInventoryControl _inventory;

        /// <summary>
        /// The default builds no stock part. ProductFormBuilder passes true only for the Inventory
        /// product type.
        /// </summary>
        public ProductForm() : this(false)
        {
        }

        public ProductForm(bool inventory)
        {
            _product = Part("Product", new ProductControl());
            // When inventory is false, _inventory stays null, so InventoryControl returns null and
            // callers must check it before use.
            if (inventory)
                _inventory = Part("Stock", new ProductInventoryControl());
        }

        public IProductControl ProductControl { get { return _product; } }
        public IProductInventoryControl InventoryControl { get { return _inventory; } }

        /// <summary>
        /// The category and location combos are set up before the base preparation runs. The stock
        /// part has no setup of its own.
        /// </summary>
        public override void PrepareView()
        {
            _product.Setup();
            base.PrepareView();
        }
    }
}
