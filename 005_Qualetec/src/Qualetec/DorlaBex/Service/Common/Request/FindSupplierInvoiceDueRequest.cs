/*
 * Serializable request for a supplier's due invoices, filtered by supplier id and by nullable
 * current, from, to and overdue dates. Unlike FindInvoiceDueRequest, it has no include flags.
 */
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindSupplierInvoiceDueRequest: RequestBase 
    {
        [DataMember]
        public System.Guid SupplierId { get; set; }
        [DataMember]
        public System.DateTime? CurrentDue { get; set; }
        [DataMember]
        public System.DateTime? DueFrom { get; set; }
        [DataMember]
        public System.DateTime? DueTo { get; set; }
        [DataMember]
        public System.DateTime? OverDue { get; set; }
    }
}
