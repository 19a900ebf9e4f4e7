/*
 * Identifies the Received Payment form to the form holder base by a fixed GUID and sets its
 * display name.
 */
using System;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using TordeMex;

namespace Qualetec.Windows.Manager.ReceivePayment
{
    class ReceivePaymentFormHolder : FormHolder
    {

        public ReceivePaymentFormHolder()
            : base(Guid.Parse("36BFF616-1CA1-48DD-AF2E-5A1F674A7CC3"))
        {
            base.FormName = "Received Payment";
        }
    }
}
