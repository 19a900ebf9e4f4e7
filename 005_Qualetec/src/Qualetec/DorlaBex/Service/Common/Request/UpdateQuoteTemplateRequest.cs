/*
 * Request that carries one QuoteTemplate to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateQuoteTemplateRequest : RequestBase
    {
        [DataMember]
        public QuoteTemplate QuoteTemplate { get; set; }
    }
}
