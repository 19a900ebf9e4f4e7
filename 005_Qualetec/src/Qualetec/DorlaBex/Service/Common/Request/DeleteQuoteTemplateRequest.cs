/*
 * Carries an array of quote template ids, so several are deleted together.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteQuoteTemplateRequest : RequestBase
    {
        [DataMember]
        public Guid[] QuoteTemplateIds { get; set; }
    }
}
