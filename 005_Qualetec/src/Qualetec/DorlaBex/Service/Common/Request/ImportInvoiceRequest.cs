/*
 * Carries an array of invoice import records, a HasLineItem flag, and a description string for
 * records that have no line item.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class ImportInvoiceRequest : RequestBase
    {
        [DataMember]
        public InvoiceImportRecord[] InvoiceRecords { get; set; }
        [DataMember]
        public bool HasLineItem { get; set; }
        /// <summary>
        /// This description only applies to the line-item-less case its name points to.
        /// </summary>
        [DataMember]
        public string ItemDescriptionForLineItemLess { get; set; }
    }
}
