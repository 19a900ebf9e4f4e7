/*
 * Serializable price book entry for one product from one supplier, keeping a code, a description,
 * a unit description, a cost and a sell price. Setters write fields directly; nothing here derives
 * the sell price from the cost or checks that sell exceeds cost.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class ProductPriceBook : DomainObject, IProductPriceBook
    {
        private string _productCode;
        private string _productDescription;
        private decimal _unitCost;
        private decimal _unitSell;
        private string _unitDescription;
        private Guid _supplierId;

        /// <summary>
        /// The length limits of 50 here, 255 on the description and 20 on the unit description
        /// apply only when validated, and none of these is Required.
        /// </summary>
        [StringLength(50)]
        public string ProductCode
        {
            get
            {
                return _productCode;
            }
            set
            {
                _productCode = value;
            }
        }

        [StringLength(255)]
        public string ProductDescription
        {
            get
            {
                return _productDescription;
            }
            set
            {
                _productDescription = value;
            }
        }

        /// <summary>
        /// Non-nullable, unlike the nullable amounts on line items, so an unset cost is 0 rather
        /// than absent.
        /// </summary>
        public decimal UnitCost
        {
            get
            {
                return _unitCost;
            }
            set
            {
                _unitCost = value;
            }
        }

        public decimal UnitSell
        {
            get
            {
                return _unitSell;
            }
            set
            {
                _unitSell = value;
            }
        }

        [StringLength(20)]
        public string UnitDescription
        {
            get
            {
                return _unitDescription;
            }
            set
            {
                _unitDescription = value;
            }
        }

        /// <summary>
        /// Guid.Empty until set; nothing here checks that the supplier exists.
        /// </summary>
        public Guid SupplierId
        {
            get
            {
                return _supplierId;
            }
            set
            {
                _supplierId = value;
            }
        }
    }
}
