/*
 * Defines Employee, the serializable record behind IEmployee. It uses the same setter pattern as
 * the other DTOs: a value is stored, and NotifyPropertyChanged is called with the property name,
 * only when it differs from the backing field. Hire, birth and review dates are nullable, so an
 * unknown date stays null rather than taking a default DateTime. FullName is computed on each read
 * from FirstName and LastName and is not a data member. CreateNew produces a new record with an Id
 * and IsActive set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Employee : DataTransferObject, IEmployee
    {

        private DateTime? _dateHired;
        private Address _physicalAddress;
        private string _email;
        private bool _isActive;
        private Phone _phoneHome;
        private Phone _mobile;
        private string _firstName;
        private string _lastName;
        private int _gender;
        private DateTime? _birthDate;
        private DateTime? _lastReviewDate;
        private string _employeeCode;

        /// <summary>
        /// Required also rejects an empty or whitespace-only code. StringLength(50) limits the
        /// rest, but only when a validator runs.
        /// </summary>
        [DataMember] [StringLength(50)] [Required]
        public string EmployeeCode
        {
            get { return _employeeCode; }
            set
            {
                if (_employeeCode != value)
                {
                    _employeeCode = value;
                    NotifyPropertyChanged("EmployeeCode");
                }
            }
        }
        
        [DataMember]
        [StringLength(130)]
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
        /// LastName is Required while FirstName is not, so a record with only a last name passes
        /// validation.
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
        /// Has no field, no notification of its own and no [DataMember], so it is rebuilt on every
        /// read and never serialized. A null FirstName formats as empty, which leaves the last name
        /// preceded by a single space. Both names null give a one-space string.
        /// </summary>
        public string FullName
        {
            get { return string.Format("{0} {1}", FirstName, LastName); }
        }
       
        [DataMember]
        public DateTime? DateHired
        {
            get { return _dateHired; }
            set
            {
                // DateTime? compares lifted: null to null is no change. DateTime equality looks
                // only at ticks, so the same instant with a different Kind is also treated as no
                // change and keeps the old Kind.
                if (_dateHired != value)
                {
                    _dateHired = value;
                    NotifyPropertyChanged("DateHired");
                }
            }
        }

        [DataMember]
        
        public DateTime? BirthDate 
        { 
            get { return _birthDate; } 
            set
            {
                if (_birthDate != value)
                {
                    _birthDate = value;
                    NotifyPropertyChanged("BirthDate");
                } 
            }
        }

        [DataMember]
        public DateTime? LastReviewDate
        {
            get { return _lastReviewDate; }
            set
            {
                if (_lastReviewDate != value)
                {
                    _lastReviewDate = value;
                    NotifyPropertyChanged("LastReviewDate");
                }
            }
        }
       
        [DataMember]
        public int Gender
        {
            get { return _gender; }
            set
            {
                if (_gender != value)
                {
                    _gender = value;
                    NotifyPropertyChanged("Gender");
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
                    NotifyPropertyChanged("PhysicalAddress");
                }
            }
        }

        /// <summary>
        /// Stricter than Customer.Email's pattern. The first character must be a letter or digit,
        /// and each dot, underscore or hyphen must be followed by letters or digits, so two dots in
        /// a row fail. Upper and lower case are both accepted. The last label must be two or more
        /// letters, and IP-address domains and ports do not match. Null or empty passes.
        /// </summary>
        [DataMember][RegularExpression(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$")]
        [StringLength(100)]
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
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }

        

        [DataMember]
        public Phone PhoneHome
        {
            get { return _phoneHome; }
            set
            {
                if (_phoneHome != value)
                {
                    _phoneHome = value;
                    NotifyPropertyChanged("PhoneHome");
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
        /// Returns the concrete Employee, where Customer.CreateNew returns an interface. Setting
        /// IsActive runs its setter and notifies once. EmployeeCode and LastName start null and
        /// fail Required until assigned.
        /// </summary>
        public static Employee CreateNew()
        {
            return new Employee {Id = Guid.NewGuid(), IsActive = true};
        }


    }
}
