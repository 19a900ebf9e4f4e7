/*
 * Carries a contact person, with phones, two addresses and the Guid of the entity the contact
 * belongs to. FullName is worked out locally, and the factory gives a new contact its Id.
 */
using System;
using Qualetec.ComplextType;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Contact : DataTransferObject, IContact
    {
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public Phone Phone { get; set; }
        [DataMember]
        public Phone Mobile { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public Address PhysicalAddress { get; set; }
        [DataMember]
        public Address PostalAddress { get; set; }
        [DataMember]
        public Guid EntityId { get; set; }
        [DataMember]
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Not a DataMember, so it is not serialized; each side computes it from the two names.
        /// Trim removes the stray space when one part is null or empty, so FirstName null with
        /// LastName "Lee" gives "Lee", and both null gives "".
        /// </summary>
        public string FullName
        {
            get { return string.Format("{0} {1}", FirstName, LastName).Trim(); }
        }

        /// <summary>
        /// Sets only a fresh Guid Id. EntityId stays Guid.Empty and IsPrimary stays false until the
        /// caller sets them.
        /// </summary>
        public static Contact CreateNew()
        {
            return new Contact()
            {
                Id = Guid.NewGuid()
            };
        }
    }
}
