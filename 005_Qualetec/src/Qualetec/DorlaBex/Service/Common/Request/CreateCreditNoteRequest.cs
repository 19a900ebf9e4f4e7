/*
 * Names, by id alone, the invoice that a credit note is to be created from.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class CreateCreditNoteRequest : RequestBase
    {
        [DataMember]
        public Guid InvoiceId { get; set; }
    }
}
