/*
 * Names, by id alone, the invoice template to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteInvoiceTemplateRequest : RequestBase
    {
        [DataMember]
        public Guid InvoiceTemplateId { get; set; }
    }
}
