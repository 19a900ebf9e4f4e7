/*
 * Serializable record of an external parts order: dates, money amounts, supplier, purchase order
 * number, job identifier, and a text status, type and payment method. Every property reads and
 * writes its field directly with no checks or change tracking. No amount is derived from another,
 * so a total of parts price, freight, GST and fee has to be summed by the caller.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class PartsTraderOrder : DomainObject, IPartsTraderOrder
    {
        private string _comment;
        private DateTime? _dateOrdered;
        private DateTime? _expectedDeliveryDate;
        private decimal _freight;
        private decimal _gst;
        private string _jobIdentifier;
        private decimal _partsPrice;
        private string _paymentMethod;
        private string _purchaseOrderNumber;
        private string _status;
        private decimal _successFee;
        private Guid _supplierId;
        private string _supplierName;
        private string _type;

        /// <summary>
        /// Plural property backed by the singular _comment field.
        /// </summary>
        public string Comments
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
            }
        }

        /// <summary>
        /// Nullable, so an order with no date yet is null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DateOrdered
        {
            get
            {
                return _dateOrdered;
            }
            set
            {
                _dateOrdered = value;
            }
        }

        public DateTime? ExpectedDeliveryDate
        {
            get
            {
                return _expectedDeliveryDate;
            }
            set
            {
                _expectedDeliveryDate = value;
            }
        }

        /// <summary>
        /// Stored apart from PartsPrice and GST; with parts 200, freight 15 and GST 32.25, the
        /// object holds those three values and no 247.25 anywhere.
        /// </summary>
        public decimal Freight
        {
            get
            {
                return _freight;
            }
            set
            {
                _freight = value;
            }
        }

        public decimal GST
        {
            get
            {
                return _gst;
            }
            set
            {
                _gst = value;
            }
        }

        public string JobIdentifier
        {
            get
            {
                return _jobIdentifier;
            }
            set
            {
                _jobIdentifier = value;
            }
        }

        public decimal PartsPrice
        {
            get
            {
                return _partsPrice;
            }
            set
            {
                _partsPrice = value;
            }
        }

        public string PaymentMethod
        {
            get
            {
                return _paymentMethod;
            }
            set
            {
                _paymentMethod = value;
            }
        }

        public string PurchaseOrderNumber
        {
            get
            {
                return _purchaseOrderNumber;
            }
            set
            {
                _purchaseOrderNumber = value;
            }
        }

        /// <summary>
        /// Free text rather than an int code, so any comparison depends on the exact string stored.
        /// </summary>
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Another independent decimal; nothing here ties it to the parts price or freight.
        /// </summary>
        public decimal SuccessFee
        {
            get
            {
                return _successFee;
            }
            set
            {
                _successFee = value;
            }
        }

        /// <summary>
        /// Non-nullable, so an order without a supplier shows Guid.Empty; SupplierName is kept
        /// beside it and not looked up from the id.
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

        public string SupplierName
        {
            get
            {
                return _supplierName;
            }
            set
            {
                _supplierName = value;
            }
        }

        /// <summary>
        /// Free text, like Status and PaymentMethod.
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
    }
}
