/*
 * Import form holder: gives the base a fixed GUID and sets the display name "Import Customer" at
 * construction.
 */
using System;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Manager.Import
{
    public class ImportFormHolder : FormHolder
    {
        public ImportFormHolder()
            : base(new Guid("DA185CFA-B22C-465C-9064-F73D1FB979FA"))
        {
            FormName = "Import Customer";
        }
    }
}
