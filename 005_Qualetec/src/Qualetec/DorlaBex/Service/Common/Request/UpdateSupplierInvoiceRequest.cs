/*
 * Request that carries a single SupplierInvoice to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateSupplierInvoiceRequest : RequestBase
    {
        [DataMember]
        public SupplierInvoice SupplierInvoice { get; set; }
    }
}
