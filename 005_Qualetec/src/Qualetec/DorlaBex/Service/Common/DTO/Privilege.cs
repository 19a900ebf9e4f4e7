/*
 * Serializable privilege that holds an int PrivilegeId alongside the inherited Guid Id. Only Name
 * raises change notification, and only when the new text differs. CreateNew fills just the Guid Id
 * and leaves PrivilegeId at zero.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using global::Qualetec.DorlaBex.Model;
    using global::System.ComponentModel.DataAnnotations;

    [DataContract]
    public class Privilege : DataTransferObject, IPrivilege
    {
        private string _name;

        [DataMember] 
        public int PrivilegeId { get; set; }

        [DataMember][StringLength(100)]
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

        public static Privilege CreateNew()
        {
            return new Privilege() { Id = Guid.NewGuid() };
        }
    }
}
