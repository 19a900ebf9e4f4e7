/*
 * Email contacts form holder: gives the base a fixed GUID and sets the display name "Email
 * contacts".
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Email
{
    public class EmailContactFormHolder : FormHolder
    {
        public EmailContactFormHolder()
            : base(new Guid("D5EE700A-4C98-4621-B718-06511D2B7F87"))
        {
            FormName = "Email contacts";
        }
    }
}
