/*
 * Lists the four data kinds an import or export can cover.
 */
#region Using Directives


#endregion

namespace Qualetec.Windows.Common.CommandInfos
{
    public enum ImportExportData
    {
        Customer,
        Vehicle,
        Invoice,
        Pricebook
    }
}
