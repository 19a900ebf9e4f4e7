/*
 * Defines a security group with a name, description and active flag. The name and description are
 * capped at 100 and 255 characters, and neither is required, so a null name passes annotation
 * validation.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]    
    public class SecurityGroup : DomainObject, ISecurityGroup
    {
        private string _name;
        private string _description;
        private bool _isActive;

        [StringLength(100)]
        public string Name
        {
          get{return _name;}
          set { _name = value; }
        }

        [StringLength(255)]
        public string Description
        {
          get { return _description; }
          set { _description = value; }
        }


        public bool IsActive
        {
          get { return _isActive; }
          set { _isActive = value; }
        }
    }
}
