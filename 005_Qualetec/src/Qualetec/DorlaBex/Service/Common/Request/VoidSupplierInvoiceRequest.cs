/*
 * Request message for VoidSupplierInvoice in ISupplierInvoiceService; it names one supplier
 * invoice by its Guid.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class VoidSupplierInvoiceRequest : RequestBase
    {
        [DataMember]
        public Guid SupplierInvoiceId { get; set; }
    }
}
