/*
 * Defines EntityContact, which attaches a contact, identified by ContactId, to another entity
 * identified by EntityId and an int EntityType. It also carries that contact's name, title,
 * phones, email and addresses. ContactId, EntityId and EntityType are plain auto-properties that
 * never call NotifyPropertyChanged. The other properties store a value and notify only on a real
 * change. CreateNew builds one from the two ids plus a fresh Id of its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class EntityContact : DataTransferObject, IEntityContact
    {
        private string _firstName;
        private string _lastName;
        private string _title;
        private Phone _phone;
        private Phone _mobile;
        private string _email;
        private Address _physicalAddress;
        private Address _postalAddress;

        [DataMember]
        public Guid ContactId
        {
            get; set;
        }

        [DataMember]
        public Guid EntityId
        {
            get; set;
        }
        
       /// <summary>
       /// CreateNew does not set this, so it stays 0 unless the caller assigns it afterwards.
       /// </summary>
       [DataMember]
        public int EntityType
        {
            get; set;
        }
        [DataMember][StringLength(130)]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    NotifyPropertyChanged("FirstName");
                }
            }
        }
        /// <summary>
        /// Required, so a contact must have a non-blank last name to validate, while FirstName and
        /// Title may stay null.
        /// </summary>
        [DataMember][Required][StringLength(130)]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    NotifyPropertyChanged("LastName");
                }
            }
        }
       /// <summary>
       /// StringLength(10) allows at most 10 characters when validated; a null title passes.
       /// </summary>
       [DataMember][StringLength(10)]
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }
        
       [DataMember]
        public Phone Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    _phone = value;
                    NotifyPropertyChanged("Phone");
                }
            }
        }
       
        [DataMember]
        public Phone Mobile
        {
            get { return _mobile; }
            set
            {
                if (_mobile != value)
                {
                    _mobile = value;
                    NotifyPropertyChanged("Mobile");
                }
            }
        }

        /// <summary>
        /// Same pattern as Employee.Email: either letter case, single separators between letter or
        /// digit runs, and a final label of two or more letters. Null or empty passes.
        /// </summary>
        [DataMember][RegularExpression(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$")][StringLength(100)]
        public string Email
        {
            get { return _email; }
            set 
            {
                if (_email != value)
                {
                    _email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }
        [DataMember]
        public Address PhysicalAddress
        {
            get { return _physicalAddress; }
            set
            {
                if (_physicalAddress != value)
                {
                    _physicalAddress = value;
                    NotifyPropertyChanged("");
                }
            }
        }
        [DataMember]
        public Address PostalAddress
        {
            get { return _postalAddress; }
            set
            {
                if (_postalAddress != value)
                {
                    _postalAddress = value;
                    NotifyPropertyChanged("PostalAddress");
                }
            }
        }




        /// <summary>
        /// The record's own Id is new and separate from contactId. Linking the same contactId to
        /// two entities therefore gives two records with different Ids. LastName stays null, so the
        /// result fails Required until it is set.
        /// </summary>
        public static EntityContact CreateNew(Guid contactId, Guid entityId)
        {
            return new EntityContact { Id = Guid.NewGuid(), ContactId = contactId , EntityId = entityId };
        }


    }
}
