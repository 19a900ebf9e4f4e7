/*
 * Extends IProductItem, so a kit item carries every product field plus the ProductItemId and
 * KitsetHeaderId Guids and a decimal quantity.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IProductKitItem : IProductItem
    {
        Guid ProductItemId { get; set; }
        Guid KitsetHeaderId { get; set; }
        decimal Quantity { get; set; }
    }
}
