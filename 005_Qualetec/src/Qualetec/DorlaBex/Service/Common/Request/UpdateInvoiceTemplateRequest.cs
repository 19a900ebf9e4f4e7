/*
 * Request that carries one InvoiceTemplate to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateInvoiceTemplateRequest : RequestBase
    {
        [DataMember]
        public InvoiceTemplate InvoiceTemplate { get; set; }
    }
}
