/*
 * Export form holder: passes a fixed GUID to the base and names the form "Export".
 */
using System;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Manager.Export
{
    public class ExportFormHolder : FormHolder
    {
        public ExportFormHolder()
            : base(new Guid("6DDA3F75-F410-46B7-A223-E977052543B4"))
        {
            FormName = "Export";
        }
    }
}
