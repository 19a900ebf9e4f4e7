/*
 * Document form holder: gives the base a fixed GUID and sets the display name "Photo" in the
 * constructor.
 */
using System;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Manager.Document
{
    class DocumentFormHolder : FormHolder
    {
        public DocumentFormHolder()
            : base(new Guid("6BAE7137-7018-4666-B657-AFB787BE7168"))
        {
            FormName = "Photo";
        }
    }
}
