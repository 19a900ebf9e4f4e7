/*
 * Carries one complete QuoteTemplate object to add, its only data member beyond RequestBase.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class AddQuoteTemplateRequest : RequestBase
    {
        [DataMember]
        public QuoteTemplate QuoteTemplate { get; set; }
    }
}
