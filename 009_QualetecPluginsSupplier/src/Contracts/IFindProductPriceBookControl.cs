/*
 * Contract for a price book search panel, with Search and Clear events and settable product code,
 * description and supplier filters.
 */
using System;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IFindProductPriceBookControl
    {
        event EventHandler Search;

        event EventHandler Clear;

        string ProductCode { get; set; }

        string ProductDescription { get; set; }

        string SupplierName { get; set; }
    }
}
