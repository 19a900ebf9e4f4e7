/*
 * Composite event whose payload is AcceptQuoteEventArgs.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;

namespace Qualetec.Windows.Common.Events
{
    public class AcceptQuoteEvent : CompositeEvent<AcceptQuoteEventArgs>
    {
    }
}
