/*
 * Read-only event data pairing a purchase order with a supplier invoice. Both are set once in the
 * constructor and exposed through getters with no setters.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Common.Events
{
	public class ConvertedOrderToBillEventArgs : EventArgs
	{
		private SupplierInvoice _supplierInvoice;
		private PurchaseOrder _purchaseOrder;

		public ConvertedOrderToBillEventArgs(PurchaseOrder order, SupplierInvoice suplierInvoice)
		{
			_purchaseOrder = order;
			_supplierInvoice = suplierInvoice;
		}

		public SupplierInvoice SupplierInvoice
		{
			get
			{
				return _supplierInvoice;
			}
		}

		public PurchaseOrder PurchaseOrder
		{
			get
			{
				return _purchaseOrder;
			}
		}
	}
}
