/*
 * Links an IEntityContact owner to an IContact with a primary-contact flag; the class carries no
 * Serializable attribute.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    public class ContactOwner : DomainObject
    {
        public IEntityContact Owner { get; set; }

        public IContact Contact { get; set; }

        public Boolean IsPrimaryContact { get; set; }
    }
}
