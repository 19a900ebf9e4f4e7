/*
 * GST return form holder: gives the base a fixed GUID and sets the display name "GST Return".
 */
using System;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Manager.GST
{
    public class GSTReturnFormHolder : FormHolder
    {
        public GSTReturnFormHolder()
            : base(new Guid("486AAB06-918A-49A0-9E16-D8371FF23911"))
        {
            FormName = "GST Return";
        }
    }
}
