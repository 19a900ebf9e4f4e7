/*
 * Describes an invoice template that implements IInvoiceTemplate, with CreateNew giving a new
 * instance a fresh Id. All four properties keep private fields and call NotifyPropertyChanged only
 * when the assigned value differs.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class InvoiceTemplate: DataTransferObject, IInvoiceTemplate
	{
		private string _description;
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

		private string _memo;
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

		private decimal _subTotal;
		[DataMember]
		public decimal Subtotal
		{
			get { return _subTotal; }
			set
			{
				// Subtotal and TaxTotal are set independently; nothing here recomputes either one
				// from the other or from any lines.
				if (_subTotal != value)
				{
					_subTotal = value;
					NotifyPropertyChanged("Subtotal");
				}
			}
		}

		private decimal _taxTotal;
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

		public static InvoiceTemplate CreateNew()
		{
			// Every property besides Id keeps its default: null Description and Memo, zero totals.
			return new InvoiceTemplate { Id = Guid.NewGuid() };
		}
	}
}
