/*
 * Represents a purchase order header: its number, order and promised dates, supplier, payment
 * term, orderer, ship-to text, status, memo, money totals, an optional work order link and a void
 * flag. Every setter assigns its field directly. Validation is limited to the annotations on
 * OrderNumber, ShipTo and Memo, and the totals are stored values rather than sums computed here.
 */
using System;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class PurchaseOrder : DomainObject, IPurchaseOrder
    {
        private string _orderNumber;
        private DateTime _orderDate;        
        private Guid _supplierId;
        private Guid _paymentTermId;
        private string _shipTo;
        private DateTime _promisedDate;
        private int _statusId;
        private string _memo;
        private decimal _subTotal;
        private decimal _taxTotal;
        private decimal _paidAmount;
        private Nullable<Guid> _workOrderId;
        private bool _isVoid;
        private Guid _orderBy;

        /// <summary>
        /// OrderNumber must be present and at most 50 characters when validated. The setter itself
        /// enforces neither rule.
        /// </summary>
        [StringLength(50)]
        [Required]
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { _orderNumber = value; }
        }

        public DateTime OrderDate
        {
            get { return _orderDate; }
            set { _orderDate = value; }
        }

        public Guid SupplierId
        {
            get { return _supplierId; }
            set { _supplierId = value; }
        }

        public Guid PaymentTermId
        {
          get { return _paymentTermId; }
          set { _paymentTermId = value; }
        }

        /// <summary>
        /// WorkOrderId is nullable, so an order can exist without a work order. The non-nullable
        /// supplier, payment term and orderer ids stay Guid.Empty until they are set.
        /// </summary>
        public Nullable<Guid> WorkOrderId
        {
            get { return _workOrderId; }
            set { _workOrderId = value; }
        }

        public Guid OrderBy
        {
          get { return _orderBy; }
          set { _orderBy = value; }
        }

        [StringLength(255)]
        public string ShipTo
        {
          get { return _shipTo; }
          set { _shipTo = value; }
        }


        public DateTime PromisedDate
        {
          get { return _promisedDate; }
          set { _promisedDate = value; }
        }
        

        public int StatusId
        {
          get { return _statusId; }
          set { _statusId = value; }
        }
        
        [StringLength(255)]
        public string Memo
        {
          get { return _memo; }
          set { _memo = value; }
        }


        /// <summary>
        /// Subtotal, TaxTotal and PaidAmount are set independently. Nothing here adds subtotal and
        /// tax or compares the paid amount against them.
        /// </summary>
        public decimal Subtotal
        {
            get { return _subTotal; }
            set { _subTotal = value; }
        }
        

        public decimal TaxTotal
        {
            get { return _taxTotal; }
            set { _taxTotal = value; }
        }
        

        public decimal PaidAmount
        {
            get { return _paidAmount; }
            set { _paidAmount = value; }
        }


        /// <summary>
        /// Voiding only sets this flag; StatusId is left untouched.
        /// </summary>
        public bool IsVoid
        {
            get { return _isVoid; }
            set { _isVoid = value; }
        }
        
        
    }
}
