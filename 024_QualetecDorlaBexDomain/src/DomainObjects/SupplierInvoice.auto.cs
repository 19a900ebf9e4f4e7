// automatically created by RightSketch on 17/11/2014 6:43:36 a.m., do not modify
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
	/// <summary>
	/// A supplier invoice record. Every property reads and writes its field directly, with no call
	/// to the base Set that Vehicle and WorkOrder use. The StringLength and Required limits apply
	/// only where something runs DataAnnotations validation.
	/// </summary>
	[Serializable]
	public class SupplierInvoice: DomainObject, ISupplierInvoice
	{
		private string												_supplierInvoiceNumber;
		private string												_orderNumber;
		private DateTime											_supplierInvoiceDate;
		private DateTime											_supplierInvoiceDueDate;
		/// <summary>
		/// SupplierId and PaymentTermId are non-nullable, so an unset value reads as Guid.Empty
		/// rather than null. WorkOrderId, by contrast, is nullable.
		/// </summary>
		private Guid												_supplierId;
		private Guid												_paymentTermId;
		/// <summary>
		/// Obsolete with error set to true makes any code that references this field fail to
		/// compile. NonSerialized keeps it out of binary serialization.
		/// </summary>
		[NonSerialized,Obsolete("depricated",true)]
		private string												_shiptTo;
		private DateTime											_promisedDate;
		private int													_statusId;
		private string												_memo;
		private decimal												_subtotal;
		private decimal												_taxTotal;
		private decimal												_paidAmount;
		private bool												_isVoid;
		private int													_invoiceType;
		/// <summary>
		/// Starts as null, unlike the non-nullable dates above, which default to DateTime.MinValue
		/// when never set.
		/// </summary>
		private DateTime?											_exportedDate;
		private Guid?												_workOrderId;

														#region properties

		/// <summary>
		/// A value is required, and validation allows at most 50 characters.
		/// </summary>
		[StringLength(50)]
		[Required]
		public string SupplierInvoiceNumber
		{
			get { return _supplierInvoiceNumber; }
			set { _supplierInvoiceNumber = value; }
		}

		[StringLength(50)]
		public string OrderNumber
		{
			get { return _orderNumber; }
			set { _orderNumber = value; }
		}

		public DateTime SupplierInvoiceDate
		{
			get { return _supplierInvoiceDate; }
			set { _supplierInvoiceDate = value; }
		}

		public DateTime SupplierInvoiceDueDate
		{
			get { return _supplierInvoiceDueDate; }
			set { _supplierInvoiceDueDate = value; }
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

		public int InvoiceType
		{
			get { return _invoiceType; }
			set { _invoiceType = value; }
		}

		/// <summary>
		/// Memo may hold up to 255 characters, while the number fields above allow 50.
		/// </summary>
		[StringLength(255)]
		public string Memo
		{
			get { return _memo; }
			set { _memo = value; }
		}

		/// <summary>
		/// Subtotal, TaxTotal and PaidAmount are stored separately. Nothing in this class adds them
		/// up or checks one against another.
		/// </summary>
		public decimal Subtotal
		{
			get { return _subtotal; }
			set { _subtotal = value; }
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

		public bool IsVoid
		{
			get { return _isVoid; }
			set { _isVoid = value; }
		}

		public DateTime? ExportedDate
		{
			get { return _exportedDate; }
			set { _exportedDate = value; }
		}

		public Guid? WorkOrderId
		{
			get { return _workOrderId; }
			set { _workOrderId = value; }
		}

									#endregion properties
	}
}
