/*
 * Request that carries a single PaymentTerm to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdatePaymentTermRequest : RequestBase
    {
        [DataMember]
        public PaymentTerm PaymentTerm { get; set; }
    }
}
