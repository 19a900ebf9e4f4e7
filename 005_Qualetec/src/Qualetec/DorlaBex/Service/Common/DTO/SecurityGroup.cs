/*
 * Holds a security group's name, description and active flag as a serializable data contract
 * implementing ISecurityGroup and IDomainObject. CreateNew gives a new group an identity and an
 * active state.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class SecurityGroup : DataTransferObject, ISecurityGroup, IDomainObject
    {
        private string _name;
        private string _description;

        /// <summary>
        /// The limits on Name and Description (100 and 255 characters) are checked only by
        /// DataAnnotations validation, not by the setters.
        /// </summary>
        [DataMember]
        [StringLength(100)]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }

            }
        }

        [DataMember]
        [StringLength(255)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// An auto-property with no notification. Its bool default is false, so a group built
        /// without CreateNew starts inactive.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }

        public static SecurityGroup CreateNew()
        {
            var item = new SecurityGroup();
            item.Id = Guid.NewGuid();
            item.IsActive = true;
            return item;
        }

    }
}
