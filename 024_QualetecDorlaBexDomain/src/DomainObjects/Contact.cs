/*
 * Holds a person's name, title, phone, mobile, email and two addresses, and forwards auditing to
 * the IContactAuditor resolved from ServiceBlock. The name, phone, mobile and email setters record
 * their first replaced value through DomainObject.Set. Title and both addresses assign directly
 * and are never reported as modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Model;
using Qualetec.Auditor.Contract;
using Qualetec.ServiceFactory;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Contact : DomainObject, IContact , IAuditable
    {
        private String _firstName;
        private String _lastName;
        private String _title;
        private Qualetec.ComplextType.Phone _phone;
        private Qualetec.ComplextType.Phone _mobile;
        private String _email;
        private Qualetec.ComplextType.Address _physicalAddress;
        private Qualetec.ComplextType.Address _postalAddress;
        /// <summary>
        /// NonSerialized, so any value here is lost on serialization and comes back as Guid.Empty.
        /// </summary>
        [NonSerialized]
        private Guid _entityGuid;
        /// <summary>
        /// The true flag makes every compiled use of EntityGuid an error rather than a warning, and
        /// only this assembly can set it.
        /// </summary>
        [Obsolete("depricated: use ContactOwner Instead", true)]
        public Guid EntityGuid
        {
            get { return _entityGuid; }
            internal set { _entityGuid = value; }
        }

        [StringLength(130)]
        public String FirstName
        {
            get { return _firstName; }
            set{Set(ref _firstName, value, "FirstName");}
        }

        [Required]
        [StringLength(130)]
        public String LastName
        {
            get { return _lastName; }
            set{Set(ref _lastName,value, "LastName");}
        }

        [StringLength(10)]
        public String Title
        {
            get { return _title; }
            set{_title=value;}
        }

        public Qualetec.ComplextType.Phone Phone
        {
            get { return _phone; }
            set{Set(ref _phone, value, "Phone");}
        }

        public Qualetec.ComplextType.Phone Mobile
        {
            get { return _mobile; }
            set{Set(ref _mobile, value, "Mobile");}
        }

        [StringLength(100)]
        [RegularExpression(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$")]
        public String Email
        {
            get { return _email; }
            set{Set(ref _email, value, "Email");}
        }

        public Address PhysicalAddress
        {
            get { return _physicalAddress; }
            set{_physicalAddress=value;}
        }

        public Address PostalAddress
        {
            get { return _postalAddress; }
            set{_postalAddress=value;}
        }

        /// <summary>
        /// This explicit IAuditable implementation is callable only through that interface and
        /// passes its arguments through unchanged.
        /// </summary>
        void IAuditable.Audit(System.Data.DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            ServiceBlock.Resolve<IContactAuditor>().Audit(this, state, modifiedMembers, session);
        }
    }
}
