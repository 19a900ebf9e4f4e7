/*
 * Carries a single Invoice to update.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateInvoiceRequest : RequestBase
    {
        [DataMember]
        public Invoice Invoice { get; set; }
    }
}
