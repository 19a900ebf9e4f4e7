/*
 * Links one user to one security group by their Guids, and carries the group's name and
 * description for display.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class UserSecurityGroup : DataTransferObject, IUserSecurityGroup
    {
        [DataMember]
        public Guid UserId { get; set; }
        [DataMember]
        public Guid SecurityGroupId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
