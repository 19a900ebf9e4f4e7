/*
 * Request that carries an array of line items, so several can be updated in one call.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateLineItemRequest : RequestBase
    {
        [DataMember]
        public LineItem[] LineItems { get; set; }
    }
}
