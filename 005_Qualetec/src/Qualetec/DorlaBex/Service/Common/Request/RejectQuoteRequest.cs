/*
 * Carries the id of one quote.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class RejectQuoteRequest : RequestBase
    {
        [DataMember] 
        public Guid QuoteId { get; set; }
    }
}
