/*
 * Email template form holder: gives the base a fixed GUID and sets the display name "Email
 * Template".
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Email
{
    public class EmailTemplateFormHolder : FormHolder
    {
        public EmailTemplateFormHolder()
            : base(new Guid("E90E045D-62B4-4016-A425-35A7B08579CB"))
        {
            FormName = "Email Template";
        }
    }
}
