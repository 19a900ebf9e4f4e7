/*
 * Serializable payment-term record built from plain auto-properties. The day counts and the
 * discount are stored as given, and nothing here relates them or checks their range.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using global::Qualetec.DorlaBex.Model;
    using global::System.ComponentModel.DataAnnotations;

    [DataContract]
    public class PaymentTerm : DataTransferObject, IPaymentTerm
    {
        [DataMember][StringLength(100)]
        public string PaymentTermName { get; set; }

        [DataMember][StringLength(255)]
        public string Description { get; set; }

        [DataMember]
        public int DueId { get; set; }

        [DataMember]
        public int DaysDue { get; set; }

        [DataMember]
        public decimal Discount { get; set; }

        [DataMember]
        public int DaysDiscount { get; set; }

        /// <summary>
        /// Sets only Id, so the name stays null and every number stays zero until assigned.
        /// </summary>
        public static PaymentTerm CreateNew()
        {
            return new PaymentTerm() {Id = Guid.NewGuid()};
        }
    }
}
