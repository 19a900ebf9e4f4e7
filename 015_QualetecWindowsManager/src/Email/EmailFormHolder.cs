/*
 * Email form holder that only gives the base a fixed GUID and sets no FormName.
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Email
{
    class EmailFormHolder : FormHolder
    {
        public EmailFormHolder()
            : base(new Guid("480DF9C8-AB49-46B5-BB98-96BC2D069342"))
        {
        }
       
    }
}
