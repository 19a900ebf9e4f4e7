/*
 * Serializable reusable work order pattern: description, payment term, insurance company, memo and
 * totals. Setters notify through NotifyPropertyChanged only when the value differs, except
 * WorkOrderNumber, an auto-property that never notifies. Description is marked required with a
 * 255-character limit, but the setter checks neither mark. CreateNew returns a template with a new
 * Id and every other member at its default.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class WorkOrderTemplate : DataTransferObject, IWorkOrderTemplate
    {
        #region Backing Field
     
        private string _description;
        /// <summary>
        /// Nullable here, unlike the non-null PaymentTermId on WorkOrder, so a template may leave
        /// the term unset.
        /// </summary>
        private Guid? _paymentTermId;
        private Guid? _insuranceCompanyId;
        private string _memo;
        private decimal _subTotal;
        private decimal _taxTotal;

        #endregion 

        #region Property
        [DataMember]
        [StringLength(50)]
        public string WorkOrderNumber { get; set; }
        /// <summary>
        /// Null or an over-long string is accepted here; only a validator that reads these
        /// attributes would reject it.
        /// </summary>
        [Required]
        [StringLength(255)]
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }
        [DataMember]
        public Guid? PaymentTermId
        {
            get { return _paymentTermId; }
            set
            {
                if (_paymentTermId != value)
                {
                    _paymentTermId = value;
                    NotifyPropertyChanged("PaymentTermId");
                }
            }
        }
        [DataMember]
        public Guid? InsuranceCompanyId
        {
            get { return _insuranceCompanyId; }
            set
            {
                if (_insuranceCompanyId != value)
                {
                    _insuranceCompanyId = value;
                    NotifyPropertyChanged("InsuranceCompanyId");
                }
            }
        }
        [DataMember]
        public string Memo
        {
            get { return _memo; }
            set
            {
                if (_memo != value)
                {
                    _memo = value;
                    NotifyPropertyChanged("Memo");
                }
            }
        }
        [DataMember]
        public decimal Subtotal
        {
            get { return _subTotal; }
            set
            {
                // Decimal comparison ignores scale, so 10.0 replacing 10 raises nothing and keeps
                // the old value.
                if (_subTotal != value)
                {
                    _subTotal = value;
                    NotifyPropertyChanged("Subtotal");
                }
            }
        }
        [DataMember]
        public decimal TaxTotal
        {
            get { return _taxTotal; }
            set
            {
                if (_taxTotal != value)
                {
                    _taxTotal = value;
                    NotifyPropertyChanged("TaxTotal");
                }
            }
        }
        #endregion

        /// <summary>
        /// Unlike WorkOrder.CreateNew, no status is set, since a template has no status member.
        /// </summary>
        public static WorkOrderTemplate CreateNew()
        {
            return new WorkOrderTemplate()
                       {
                           Id = Guid.NewGuid()
                       };
        }
    }
}
