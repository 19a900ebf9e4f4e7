/*
 * Links a product to a supplier by Guid and holds a decimal Cost.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IProductSupplier : IDomainObject
    {
        Guid ProductId { get; set; }
        Guid SupplierId { get; set; }
        decimal Cost { get; set; }
    }
}
