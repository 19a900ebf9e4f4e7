/*
 * Serializable payment term with a name, a description, an int due code, a day count for the due
 * date, and a discount with its own day count. The class only stores these values; no due date or
 * discount amount is computed here.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;
using Qualetec.Auditor.Contract;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class PaymentTerm : DomainObject, IPaymentTerm
    {
        private string _paymentTermName;
        private string _description;
        private int _dueId;
        private int _daysDue;
        private decimal _discount;
        private int _daysDiscount;

        /// <summary>
        /// Limited to 100 characters, and the description to 255, checked only by a DataAnnotations
        /// validator; neither is Required, so null passes.
        /// </summary>
        [StringLength(100)]
        public string PaymentTermName
        {
            get
            {
                return _paymentTermName;
            }
            set
            {
                _paymentTermName = value;
            }
        }

        [StringLength(255)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public int DueId
        {
            get
            {
                return _dueId;
            }
            set
            {
                _dueId = value;
            }
        }

        /// <summary>
        /// Plain int with no range check, so zero or negative day counts are stored as given; how
        /// it combines with DueId is left to callers.
        /// </summary>
        public int DaysDue
        {
            get
            {
                return _daysDue;
            }
            set
            {
                _daysDue = value;
            }
        }

        public decimal Discount
        {
            get
            {
                return _discount;
            }
            set
            {
                _discount = value;
            }
        }

        public int DaysDiscount
        {
            get
            {
                return _daysDiscount;
            }
            set
            {
                _daysDiscount = value;
            }
        }
    }
}
