/*
 * Serializable request for transactions of an optional entity and period. EntityId, Month and Year
 * are nullable, while OutstandingOnly is false unless a caller sets it.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindOutStandingTransactionRequest:RequestBase 
    {
        [DataMember]
        public System.Guid? EntityId { get; set; }
        [DataMember]
        public bool OutstandingOnly { get; set; }
        [DataMember]
        public int? Month { get; set; }
        [DataMember]
        public int? Year { get; set; }
    }
}
