/*
 * Request that carries a single Quote to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateQuoteRequest : RequestBase
    {
        [DataMember]
        public Quote Quote { get; set; }
    }
}
