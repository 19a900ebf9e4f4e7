/*
 * Carries a supplier invoice's header: numbers, dates, supplier and payment term, status and type
 * codes, totals and the amount paid. StatusId and InvoiceType hold ints cast from TordeMex enums.
 * Subtotal and TaxTotal are stored apart, and nothing here adds them up or compares them with
 * PaidAmount.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class SupplierInvoice : DataTransferObject, ISupplierInvoice
    {
        [DataMember]
        public string SupplierInvoiceNumber { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public DateTime SupplierInvoiceDate { get; set; }
        [DataMember]
        public DateTime SupplierInvoiceDueDate { get; set; }
        [DataMember]
        public Guid SupplierId { get; set; }
        [DataMember]
        public Guid PaymentTermId { get; set; }
        [DataMember]
        public DateTime PromisedDate { get; set; }
        [DataMember]
        public int StatusId { get; set; }
        [DataMember]
        public int InvoiceType { get; set; }
        [DataMember]
        public string Memo { get; set; }
        [DataMember]
        public decimal Subtotal { get; set; }
        [DataMember]
        public decimal TaxTotal { get; set; }
        [DataMember]
        public decimal PaidAmount { get; set; }
        [DataMember]
        public bool IsVoid { get; set; }
        /// <summary>
        /// These two are nullable and start as null, whereas the non-nullable dates above start at
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ExportedDate { get; set; }
        [DataMember]
        public Guid? WorkOrderId { get; set; }

        /// <summary>
        /// Returns an invoice with a new Guid Id, status Open, and the given type, or Invoice if
        /// none is passed. Dates stay DateTime.MinValue, Guids stay Guid.Empty and amounts stay
        /// zero until set.
        /// </summary>
        public static SupplierInvoice CreateNew(TordeMex.InvoiceType invoiceType = TordeMex.InvoiceType.Invoice)
        {
            return new SupplierInvoice()
            {
                Id = Guid.NewGuid(),
                StatusId = (int)TordeMex.SupplierInvoiceStatus.Open,
                InvoiceType = (int)invoiceType
            };
        }
    }
}
