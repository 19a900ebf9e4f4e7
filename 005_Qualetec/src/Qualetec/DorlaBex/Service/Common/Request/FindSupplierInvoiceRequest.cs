/*
 * Carries the keys for a supplier invoice lookup: a single id, a set of ids and an optional work
 * order id, each serialized with the inherited SessionId.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class FindSupplierInvoiceRequest : RequestBase 
    {
        [DataMember] 
        public Guid SupplierInvoiceId { get; set; }
        [DataMember] 
        public Guid[] SupplierInvoiceIds { get; set; }
        [DataMember] 
        public Guid? WorkOrderId { get; set; }
    }
}
