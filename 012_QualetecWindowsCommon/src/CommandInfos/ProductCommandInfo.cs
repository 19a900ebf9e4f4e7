/*
 * Command info for a product, carrying its product type and item id.
 */
using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class ProductCommandInfo : CommandInfo
    {
        public TordeMex.ProductType ProductType { get; set; }
        public Guid ProductItemId { get; set; }
    }
}
