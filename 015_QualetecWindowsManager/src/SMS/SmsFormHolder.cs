/*
 * Passes a fixed GUID to the base form holder and names the form "SMS"; nothing else is
 * overridden.
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.SMS
{
    internal class SmsFormHolder : FormHolder
    {
        public SmsFormHolder()
            : base(Guid.Parse("48771EFA-9FF4-4C81-ABFD-5790D7B87FDB"))
        {
            this.FormName = "SMS";
        }


    }
}
