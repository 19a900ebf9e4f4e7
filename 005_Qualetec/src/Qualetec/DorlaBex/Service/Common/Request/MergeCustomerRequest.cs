/*
 * Names two customers by id, a from customer and a to customer, for a merge.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class MergeCustomerRequest : RequestBase
    {
        [DataMember]
        public Guid CustomerFromId { get; set; }
        [DataMember] 
        public Guid CustomerToId { get; set; }
    }
}
