/*
 * Carries a payment as a serializable row that holds the entity name and payment method as text
 * instead of ids. It uses plain auto-properties that raise no change notification, and it does not
 * implement IPayment.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;

    [DataContract]
    public class PaymentSummary : DataTransferObject
    {
        [DataMember]
        public Guid EntityId { get; set; }

        [DataMember]
        public DateTime PaymentDate { get; set; }

        [DataMember]
        public string PaymentNumber { get; set; }

        [DataMember]
        public string EntityName { get; set; }

        [DataMember]
        public string PaymentMethod { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public int PaymentType { get; set; }

        [DataMember]
        public int PaymentStatus { get; set; }

        [DataMember]
        public bool IsVoid { get; set; }
    }
}
