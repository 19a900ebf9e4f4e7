/*
 * Serializable privilege holding an int PrivilegeId, separate from the base Guid Id, and a name
 * limited to 100 characters under validation.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Privilege : DomainObject, IPrivilege
    {
        private string _name;

        public int PrivilegeId
        {
            get;
            set;
        }

        [StringLength(100)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
