/*
 * Serializable request that names invoices by a list of ids or by description text, and carries a
 * Paging member alongside them.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindInvoiceTemplateRequest:RequestBase 
    {
        [DataMember]
        public System.Guid[] InvoiceIds { get; set; }
        [DataMember]
        public string InvoiceDescription { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
