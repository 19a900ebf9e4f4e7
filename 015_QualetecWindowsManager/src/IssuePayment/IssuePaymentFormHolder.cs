/*
 * Registers the issue payment form with the form-holder base under a fixed GUID and the display
 * name "Issue Payment".
 */
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.IssuePayment
{
    class IssuePaymentFormHolder : FormHolder
    {
        public IssuePaymentFormHolder()
            : base(Guid.Parse("9FF5B934-F515-4C55-9174-7E2421EA7CEE"))
        {
            this.FormName = "Issue Payment";
        }
    }
}
