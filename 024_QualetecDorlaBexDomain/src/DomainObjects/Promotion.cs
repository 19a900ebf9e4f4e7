/*
 * Holds a named promotion with a description, a start and expiry time, a discount percentage and a
 * commission. Only the name and description carry validation, capped at 100 and 255 characters,
 * and neither is required.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Promotion : DomainObject, IPromotion
    {
        private decimal _discountPercentage;
        private decimal _commission;
        private DateTime _startDateTime;
        private DateTime _expiryDateTime;
        private string _promotionName;
        private string _promotionDescription;

        [StringLength(100)]
        public string PromotionName
        {
          get { return _promotionName; }
          set { _promotionName = value; }
        }

        
        [StringLength(255)]
        public string PromotionDescription
        {
          get { return _promotionDescription; }
          set { _promotionDescription = value; }
        }
        

        /// <summary>
        /// Start and expiry are not checked against each other, so an expiry earlier than the start
        /// is stored as given. A value that is never set stays at DateTime.MinValue.
        /// </summary>
        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set { _startDateTime = value; }
        }

        public DateTime ExpiryDateTime
        {
            get { return _expiryDateTime; }
            set { _expiryDateTime = value; }
        }

        /// <summary>
        /// Stored as a raw decimal, and this class does not fix its scale (for example, whether ten
        /// percent is 10 or 0.10).
        /// </summary>
        public decimal DiscountPercentage
        {
            get { return _discountPercentage; }
            set { _discountPercentage = value; }
        }


        public decimal Commission
        {
            get { return _commission; }
            set { _commission = value; }
        }        
    }
}
