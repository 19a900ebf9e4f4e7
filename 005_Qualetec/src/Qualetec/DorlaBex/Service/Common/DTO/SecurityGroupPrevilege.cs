/*
 * Links one security group Guid to one integer PrevilegeId as a serializable data contract. Both
 * setters assign directly and never raise change notifications.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class SecurityGroupPrevilege : DataTransferObject, ISecurityGroupPrevilege, IDomainObject
    {
        private Guid _securityGroupId;
        private int _previlegeId;

        /// <summary>
        /// The data member name comes from the property name as spelled, so renaming the property
        /// changes the serialized name.
        /// </summary>
        [DataMember]
        public Guid SecurityGroupdId
        {
            get { return _securityGroupId; }
            set
            {
                _securityGroupId = value;
            }
        }

        [DataMember]
        public int PrevilegeId
        {
            get { return _previlegeId; }
            set
            {
                _previlegeId = value;
            }
        }
    }
}
