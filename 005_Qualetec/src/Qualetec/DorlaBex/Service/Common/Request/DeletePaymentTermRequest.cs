/*
 * Names, by id alone, the payment term to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeletePaymentTermRequest : RequestBase
    {
        [DataMember]
        public Guid PaymentTermId { get; set; }
    }
}
