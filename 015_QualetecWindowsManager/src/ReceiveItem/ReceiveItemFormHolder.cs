/*
 * Identifies the Receive Item form to the shared form holder base by a fixed GUID and sets its
 * display name.
 */
using System;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using TordeMex;

namespace Qualetec.Windows.Manager.ReceiveItem
{
    class ReceiveItemFormHolder: FormHolder
    {

        public ReceiveItemFormHolder()
            : base(Guid.Parse("2689fa31-fb98-4ce5-8b5f-88b26806377b"))
        {
            base.FormName = "Receive Item";
        }
    }
}
