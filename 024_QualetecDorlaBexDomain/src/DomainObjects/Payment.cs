using System;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Payment : DomainObject, IPayment
    {
        private DateTime _paymentDate;
        private string _paymentNumber;
        private Guid _customerId;
        private int _paymentMethodId;
        private string _reference;
        private string _memo;
        private int _paymentType;
        private int _paymentStatus;
        private decimal _amount;
        private bool _isVoid;

        /// <summary>
        /// Gets and sets Payment Date
        /// </summary>
        public DateTime PaymentDate
        {
            get
            {
                return _paymentDate;
            }
            set
            {
                _paymentDate = value;
            }
        }

        /// <summary>
        /// Gets and sets Payment Number
        /// </summary>
        [Required]
        public string PaymentNumber
        {
            get
            {
                return _paymentNumber;
            }
            set
            {
                _paymentNumber = value;
            }
        }

        /// <summary>
        /// Gets and sets Entity (Customer) Id
        /// </summary>
        [GuidRequired]
        public Guid EntityId
        {
            get
            {
                return _customerId;
            }
            set
            {
                _customerId = value;
            }
        }

        /// <summary>
        /// Gets and sets payment method id.
        /// </summary>
        public int PaymentMethodId
        {
            get
            {
                return _paymentMethodId;
            }
            set
            {
                _paymentMethodId = value;
            }
        }
        
        /// <summary>
        /// Gets and sets payment reference
        /// </summary>
        [StringLength(50)]
        public string Reference
        {
            get
            {
                return _reference;
            }
            set
            {
                _reference = value;
            }
        }

        /// <summary>
        /// Gets or sets payment memo
        /// </summary>
        [StringLength(255)]
        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                _memo = value;
            }
        }

        /// <summary>
        /// Gets or sets payment type.
        /// </summary>
        public int PaymentType
        {
            get { return _paymentType; }
            set { _paymentType = value; }
        }

        public int PaymentStatus
        {
            get
            {
                return _paymentStatus;
            }
            set
            {
                _paymentStatus = value;
            }
        }

        /// <summary>
        /// Gets and sets payment amount
        /// </summary>
        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
            }
        }

        /// <summary>
        /// Gets and sets whether payment have void or not.
        /// </summary>
        public bool IsVoid
        {
            get
            {
                return _isVoid;
            }
            set
            {
                _isVoid = value;
            }
        }

    }
}
