/*
 * Gives the SMS contacts form holder a fixed GUID and the form name "SMS Contacts", with no
 * privilege checks.
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.SMS
{
    public class SmsContactFormHolder : FormHolder
    {
        public SmsContactFormHolder()
            : base(Guid.Parse("38C47D98-7859-4E33-9322-0C274B2A1182"))
        {
            this.FormName = "SMS Contacts";
        }
    }
}
