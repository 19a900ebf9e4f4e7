/*
 * Request that carries a single Payment to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdatePaymentRequest : RequestBase
    {
        [DataMember]
        public Payment Payment { get; set; }
    }
}
