/*
 * Declares supplier search criteria by code, name and an include-inactive flag, with Search and
 * Clear events.
 */
using System;

namespace Qualetec.Windows.View.Supplier
{
    public interface ISearchSupplierControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        string SupplierCode { get; set; }

        string SupplierName { get; set; }

        bool IncludeInActive { get; set; }
    }
}
