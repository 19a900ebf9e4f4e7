/*
 * Event data holding the rejected quote, which has a private setter and so is set only by the
 * constructor.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Common.Events
{
    public class RejectQuoteEventArgs : EventArgs
    {
        public RejectQuoteEventArgs(Quote quote)
        {
            Quote = quote;
        }
        public Quote Quote { get; private set; }
    }
}
