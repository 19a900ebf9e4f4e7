/*
 * Request that names, by Guid, the payment to be voided.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class VoidPaymentRequest : RequestBase
    {
        [DataMember]
        public Guid PaymentId { get; set; }
    }
}
