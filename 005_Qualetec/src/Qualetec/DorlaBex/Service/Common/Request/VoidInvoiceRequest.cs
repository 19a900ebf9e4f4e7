/*
 * Request that names, by Guid, the invoice to be voided.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class VoidInvoiceRequest : RequestBase
    {
        [DataMember]
        public Guid InvoiceId { get; set; }
    }
}
