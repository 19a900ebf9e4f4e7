// automatically created by RightSketch on 17/11/2014 6:43:36 a.m., do not modify
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;
using Qualetec.Auditor.Contract;
using System.Data;
using Qualetec.ServiceFactory;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
	/// <summary>
	/// A work order record. WorkOrderNumber, InsurancePolicyNumber, Memo, Reference, Subtotal and
	/// TaxTotal assign their fields directly, and every other setter goes through the base Set with
	/// its property name. Audit hands the object to an IWorkOrderAuditor.
	/// </summary>
	[Serializable]
	public class WorkOrder: DomainObject, IWorkOrder, IAuditable
	{
		private string				_workOrderNumber;
		private Guid				_customerId;
		private Guid				_vehicleId;
		private DateTime?			_dueDate;
		private DateTime			_workOrderDate;
		private Guid?				_contactId;
		private Guid				_paymentTermId;
		private string				_memo;
		private string				_reference;
		private int					_statusId;
		private decimal				_subTotal;
		private decimal				_taxTotal;
		private Guid?				_insuranceCompanyId;
		/// <summary>
		/// Binary serialization skips the policy number, so it comes back as null after a round
		/// trip.
		/// </summary>
		[NonSerialized]
		private string				_insurancePolicyNumber;
		private string				_insuranceClaimNumber;
		/// <summary>
		/// InvoiceTo is a non-nullable Guid, so it reads as Guid.Empty until it is set.
		/// </summary>
		private Guid				_invoiceTo;
		private int?				_jobType;

									#region properties

		/// <summary>
		/// A value is required, and validation allows at most 50 characters.
		/// </summary>
		[Required]
		[StringLength(50)]
		public string WorkOrderNumber
		{
			get { return _workOrderNumber; }
			set { _workOrderNumber = value; }
		}

		public DateTime WorkOrderDate
		{
			get { return _workOrderDate; }
			set { Set(ref _workOrderDate, value, "WorkOrderDate"); }
		}

		/// <summary>
		/// CustomerId uses GuidRequired rather than the plain Required used on the string
		/// properties.
		/// </summary>
		[GuidRequired]
		public Guid CustomerId
		{
			get { return _customerId; }
			set { Set(ref _customerId, value, "CustomerId"); }
		}

		public Guid? ContactId
		{
			get { return _contactId; }
			set { Set(ref _contactId, value, "ContactId"); }
		}

		public Guid VehicleId
		{
			get { return _vehicleId; }
			set { Set(ref _vehicleId, value, "VehicleId"); }
		}

		public Guid PaymentTermId
		{
			get { return _paymentTermId; }
			set { Set(ref _paymentTermId, value, "PaymentTermId"); }
		}

		public DateTime? DueDate
		{
			get { return _dueDate; }
			set { Set(ref _dueDate, value, "DueDate"); }
		}

		/// <summary>
		/// Obsolete without the error flag gives callers only a compiler warning, and the setter
		/// still goes through Set.
		/// </summary>
		[Obsolete("not used")]
		public Guid? InsuranceCompanyId
		{
			get { return _insuranceCompanyId; }
			set { Set(ref _insuranceCompanyId, value, "InsuranceCompanyId"); }
		}

		public Guid InvoiceTo
		{
			get { return _invoiceTo; }
			set { Set(ref _invoiceTo, value, "InvoiceTo"); }
		}

		/// <summary>
		/// not used. Use InsuranceClaimNumber instead
		/// </summary>
		[StringLength(20)]
		[Obsolete("not used. Use InsuranceClaimNumber instead")]
		public string InsurancePolicyNumber
		{
			get { return _insurancePolicyNumber; }
			set { _insurancePolicyNumber = value; }
		}

		/// <summary>
		/// The claim number allows at most 20 characters and, unlike the policy number, is set
		/// through Set.
		/// </summary>
		[StringLength(20)]
		public string InsuranceClaimNumber
		{
			get { return _insuranceClaimNumber; }
			set { Set(ref _insuranceClaimNumber, value, "InsuranceClaimNumber"); }
		}

		/// <summary>
		/// Memo has no length limit declared, unlike the 255-character Memo on SupplierInvoice.
		/// </summary>
		public string Memo
		{
			get { return _memo; }
			set { _memo = value; }
		}

		[StringLength(50)]
		public string Reference
		{
			get { return _reference; }
			set { _reference = value; }
		}

		public int StatusId
		{
			get { return _statusId; }
			set { Set(ref _statusId, value, "StatusId"); }
		}

		public int? JobType
		{
			get { return _jobType; }
			set { Set(ref _jobType, value, "JobType"); }
		}

		/// <summary>
		/// Subtotal and TaxTotal are assigned directly and never recomputed here.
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

							#endregion properties

		/// <summary>
		/// This is an explicit interface implementation that resolves IWorkOrderAuditor on each
		/// call and forwards the state, modified members and session to it.
		/// </summary>
		void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
		{
			ServiceBlock.Resolve<IWorkOrderAuditor>().Audit(this, state, modifiedMembers, session);
		}
	}
}
