/*
 * Links a security group, identified by Guid, to an integer PrevilegeId. Both properties assign
 * their fields directly, with no validation.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class SecurityGroupPrevilege : DomainObject, ISecurityGroupPrevilege
    {
        private Guid _securityGroupId;
        private int _previlegeId;



        public Guid SecurityGroupdId
        {
          get { return _securityGroupId; }
          set { _securityGroupId = value; }
        }       


        public int PrevilegeId
        {
          get { return _previlegeId; }
          set { _previlegeId = value; }
        }  
    }
}
