/*
 * Serializable request that names one security group by its Guid id.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
   public  class FindSecurityGroupRequest:RequestBase 
    {
        [DataMember]
        public System.Guid SecurityGroupId { get; set; }
    }
}
