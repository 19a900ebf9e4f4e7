/*
 * Carries one payment between service layers as a data contract. DataContractSerializer writes
 * each property under its own name. Each setter stores the value directly, with no comparison and
 * no change notification. The Required and length limits are checked only when validation runs.
 * CreateNew is the shown way to get an instance with a fresh Id.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using global::System.Runtime.Serialization;
    using global::Qualetec.DorlaBex.Model;

    [DataContract]
    public class Payment : DataTransferObject, IPayment
    {
        private DateTime _paymentDate;
        private string _paymentNumber;
        private Guid _entityId;
        private int _paymentMethodId;
        private string _reference;
        private string _memo;
        private int _paymentType;
        private int _paymentStatus;
        private decimal _amount;
        private bool _isVoid;

        [DataMember]
        public DateTime PaymentDate
        {
            get { return _paymentDate; }
            set { _paymentDate = value; }
        }

        /// <summary>
        /// Required fails for null, empty or whitespace-only text, and CreateNew leaves this null,
        /// so a new payment does not validate until a number is assigned.
        /// </summary>
        [DataMember][Required]
        public string PaymentNumber
        {
            get { return _paymentNumber; }
            set { _paymentNumber = value; }
        }

        [DataMember]
        public Guid EntityId
        {
            get { return _entityId; }
            set { _entityId = value; }
        }

        [DataMember]
        public int PaymentMethodId
        {
            get { return _paymentMethodId; }
            set { _paymentMethodId = value; }
        }

        /// <summary>
        /// The setter stores longer text unchanged; the 50 limit, like Memo's 255, applies only
        /// when validation runs.
        /// </summary>
        [DataMember][StringLength(50)]
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        [DataMember][StringLength(255)]
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        [DataMember]
        public int PaymentType
        {
            get { return _paymentType; }
            set { _paymentType = value; }
        }

        [DataMember]
        public int PaymentStatus
        {
            get { return _paymentStatus; }
            set { _paymentStatus = value; }
        }

        [DataMember]
        public decimal Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        [DataMember]
        public bool IsVoid
        {
            get { return _isVoid; }
            set { _isVoid = value; }
        }

        /// <summary>
        /// Only Id is set: EntityId stays Guid.Empty, PaymentDate stays DateTime.MinValue, every
        /// number is zero and IsVoid is false.
        /// </summary>
        public static Payment CreateNew()
        {
            return new Payment() { Id = Guid.NewGuid() };
        }
    }
}
