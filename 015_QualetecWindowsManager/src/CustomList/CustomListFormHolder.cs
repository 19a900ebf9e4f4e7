/*
 * Custom list form holder: hands a fixed GUID to the base and names the form "Custom List".
 */
using System;
using System.Collections.Generic;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.CustomList
{
    public class CustomListFormHolder : FormHolder
    {
        public CustomListFormHolder()
            : base(new Guid("D05E2C3A-621C-4D4C-8CC6-9982D6A81D27"))
        {
            FormName = "Custom List";
        }
    }
}
