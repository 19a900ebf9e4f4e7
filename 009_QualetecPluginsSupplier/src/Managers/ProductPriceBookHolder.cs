/*
 * Form holder that gives the price book window a fixed GUID identifier and the display name
 * Product Price Book.
 */
namespace Qualetec.Plugins.Supplier.Managers
{
    using System;

    using Qualetec.Windows.Manager;

    public class ProductPriceBookHolder : FormHolder
    {
        #region Constructor

        public ProductPriceBookHolder()
            : base(Guid.Parse("002202E3-D8DC-4C7B-8974-1F5FE47D3B95"))
        {
            this.FormName = "Product Price Book";
        }

        #endregion
    }
}
