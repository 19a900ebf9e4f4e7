/*
 * Serializable work order record holding customer, vehicle, contact, payment term, insurance,
 * status and totals. Only members marked DataMember are carried by DataContractSerializer, so the
 * private fields travel through their properties. Setters store values as given: StringLength
 * limits matter only to code that validates the attributes. InvoiceTo is the one property that
 * raises NotifyPropertyChanged, and it does so only when the value really changes. CreateNew
 * supplies a fresh record.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class WorkOrder : DataTransferObject, IWorkOrder
    {
        #region Backing Field

        private string _workOrderNumber;
        private Guid _customerId;
        private Guid _vehicleId;
        private DateTime? _dueDate;
        private DateTime _workOrderDate;
        private Guid? _contactId;
        private Guid _paymentTermId;
        private string _memo;
        private string _reference;
        /// <summary>
        /// Holds a TordeMex.WorkOrderStatus value as an int.
        /// </summary>
        private int _statusId;
        /// <summary>
        /// These two totals are stored as set; nothing here sums line items into them.
        /// </summary>
        private decimal _subTotal;
        private decimal _taxTotal;
        private Guid? _insuranceCompanyId;
        private string _insurancePolicyNumber;
        private string _insuranceClaimNumber;
        private Guid _invoiceTo;
        /// <summary>
        /// Nullable, unlike _statusId, so an unset job type is null rather than 0.
        /// </summary>
        private int? _jobType;

        #endregion 

        #region Property
        [DataMember]
        [StringLength(50)]
        public string WorkOrderNumber
        {
            get { return _workOrderNumber; }
            set { _workOrderNumber = value; }
        }
        [DataMember]
        public DateTime WorkOrderDate
        {
            get { return _workOrderDate; }
            set { _workOrderDate = value; }
        }
        [DataMember]
        public Guid CustomerId
        {
            get { return _customerId; }
            set { _customerId = value; }
        }
        [DataMember]
        public Guid? ContactId
        {
            get { return _contactId; }
            set { _contactId = value; }
        }
        [DataMember]
        public Guid VehicleId
        {
            get { return _vehicleId; }
            set { _vehicleId = value; }
        }
        [DataMember]
        public Guid PaymentTermId
        {
            get { return _paymentTermId; }
            set { _paymentTermId = value; }
        }
        [DataMember]
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }
        [DataMember]
        [Obsolete("not used")]
        public Guid? InsuranceCompanyId
        {
            get { return _insuranceCompanyId; }
            set { _insuranceCompanyId = value; }
        }
        [DataMember]
        public Guid InvoiceTo
        {
            get { return _invoiceTo; }
            set 
            { 
                // Assigning the current value raises nothing, so listeners hear only real changes.
                if(_invoiceTo!= value)
                {
                    _invoiceTo = value; 
                    // This text must match the property name exactly, so renaming the property
                    // means changing both.
                    NotifyPropertyChanged("InvoiceTo");
                }
            }
        }
        [StringLength(20)]
        [Obsolete("not used. Use InsuranceClaimNumber instead")]
        [DataMember]
        public string InsurancePolicyNumber
        {
            get { return _insurancePolicyNumber; }
            set { _insurancePolicyNumber = value; }
        }
        [StringLength(20)]
        [DataMember]
        public string InsuranceClaimNumber
        {
            get { return _insuranceClaimNumber; }
            set { _insuranceClaimNumber = value; }
        }
        [DataMember]
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }
        [StringLength(50)]
        [DataMember]
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }
        [DataMember]
        public int StatusId
        {
            get { return _statusId; }
            set { _statusId = value; }
        }
        [DataMember]
        public int? JobType
        {
            get { return _jobType; }
            set { _jobType = value; }
        }
        [DataMember]
        public decimal Subtotal
        {
            get { return _subTotal; }
            set { _subTotal = value; }
        }
        [DataMember]
        public decimal TaxTotal
        {
            get { return _taxTotal; }
            set { _taxTotal = value; }
        }
        #endregion

        /// <summary>
        /// Returns a record with a fresh Guid Id and status Open. Every other member keeps its
        /// default, such as Guid.Empty ids and zero totals.
        /// </summary>
        public static WorkOrder CreateNew()
        {
            // The enum is named in full because, in this namespace, the bare name WorkOrderStatus
            // means the DTO class.
            return new WorkOrder()
                       {
                           Id = Guid.NewGuid(),
                           StatusId = (int) TordeMex.WorkOrderStatus.Open

                       };
        }

        
    }
}
