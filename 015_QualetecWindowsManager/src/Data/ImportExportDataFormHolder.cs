/*
 * Holder for the import/export data form: passes a fixed GUID to the base and names the form
 * "Import Export Data".
 */
using System;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Manager.Data
{
    public class ImportExportDataFormHolder : FormHolder
    {
        public ImportExportDataFormHolder()
            : base(new Guid("21F81807-933C-4528-8935-752A72BE65C8"))
        {
            FormName = "Import Export Data";
        }
    }
}
