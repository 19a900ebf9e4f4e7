/*
 * Import control contract: a listener handles Run, Import, Close and the AutoMap, MapAll and
 * UnmapAll events, while the import, available and mapped field lists are bound through untyped
 * object data sources.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.Windows.View.Import
{
    public interface IImportControl
    {
        event EventHandler Run;
        event EventHandler Import;
        event EventHandler Close;
        event EventHandler AutoMap;
        event EventHandler MapAll;
        event EventHandler UnmapAll;
        string FileToImport { get; }
        object ImportFieldDataSource { get; set; }
        object AvailableFieldDataSource { get; set; }
        /// <summary>
        /// Write-only, so the mapped list cannot be read back through this interface.
        /// </summary>
        object MappedFieldDataSource { set; }
        bool UpdateExistingData { get; set; }
        bool InvoiceHasNoLineItem { get; }
        string ItemDescription { get; }
        bool AllowUpdateRule { set; }
        bool DisplayInvoiceControl { set; }
        bool Valid();
    }
}
