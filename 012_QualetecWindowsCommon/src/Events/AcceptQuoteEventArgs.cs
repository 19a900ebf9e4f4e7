/*
 * Event data holding the accepted quote, which has a private setter and so is set only by the
 * constructor.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Common.Events
{
    public class AcceptQuoteEventArgs : EventArgs
    {
        public AcceptQuoteEventArgs(Quote quote)
        {
            Quote = quote;
        }
        public Quote Quote { get; private set; }
    }
}
