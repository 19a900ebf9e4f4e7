/*
 * Carries one vehicle's registration, identity, specification and service details as a data
 * contract, with each serialised property backed by a private field. Setters store a value and
 * call NotifyPropertyChanged only when it differs from the current field, so listeners see only
 * real changes. Several properties expose fields under other names. CreateNew returns an instance
 * that already has a fresh random Id instead of the default empty Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Vehicle : DataTransferObject, IVehicle
    {
        #region Fields    

        /// <summary>
        /// _licensePlate backs RegistrationNo, _ownerId backs ClientId and _mileAge backs Mileage.
        /// Serialisation and notifications use the property names, not these field names.
        /// </summary>
        private string _licensePlate;
        private Guid _makeId;
        private Guid _modelId;
        private string _vin;        
        private Nullable<int> _color;
        private int _fuelType;
        private Guid _ownerId;
        private Nullable<int> _year;
        private string _chassisNo;
        private string _engineNo;
        private string _wofNo;
        private Nullable<DateTime> _wofIssuedDate;
        private int _mileAge;
        private bool _clientOwnVehicle;
        private bool _discontinued;       
        private byte[] _picture;
        private Nullable<int> _transmissionType;
        private Nullable<int> _vehicleType;
        private Nullable<int> _combustionSystem;
        private Nullable<int> _steeringSystem;
        private bool _airCond;
        private DateTime? _nextServiceDate;
        private DateTime? _nextWarrantDate;

        #endregion

        #region Properties

        /// <summary>
        /// Required is checked only when DataAnnotations validation runs. On a Guid it never sees
        /// null, so Guid.Empty, the default for a new instance, passes it.
        /// </summary>
        [DataMember]
        [Required]
        public Guid ClientId
        {
            get { return _ownerId; }
            set
            {
                if (_ownerId != value)
                {
                    _ownerId = value;
                    NotifyPropertyChanged("ClientId");
                }
            }
        }

        /// <summary>
        /// Required and StringLength(100) are validation metadata only. The setter stores a
        /// 150-character string without complaint until a validator checks it. Display supplies the
        /// label "Registration No".
        /// </summary>
        [DataMember]
        [Required]
        [Display(Name = "Registration No")]
        [StringLength(100)]
        public string RegistrationNo
        {
            get { return _licensePlate; }
            set
            {
                if (_licensePlate != value)
                {
                    _licensePlate = value;
                    NotifyPropertyChanged("RegistrationNo");
                }

            }
        }

        [DataMember]
        [Required]
        public Guid MakeId
        {
            get { return _makeId; }
            set
            {
                if (_makeId != value)
                {
                    _makeId = value;
                    NotifyPropertyChanged("MakeId");
                }
            }
        }

        /// <summary>
        /// Unlike MakeId, this property carries no Required, but as a Guid it is never null, so an
        /// unset model reads as Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid ModelId
        {
            get { return _modelId; }
            set
            {
                if (_modelId != value)
                {
                    _modelId = value;
                    NotifyPropertyChanged("ModelId");
                }
            }
        }

        [DataMember]
        [StringLength(100)]
        public string VinNo
        {
            get { return _vin; }
            set
            {
                if (_vin != value)
                {
                    _vin = value;
                    NotifyPropertyChanged("VinNo");
                }

            }
        }      

        [DataMember]
        public Nullable<int> Color
        {
            get { return _color; }
            set
            {
                if (_color != value)
                {
                    _color = value;
                    NotifyPropertyChanged("Color");
                }
            }
        }

        /// <summary>
        /// Arrays compare by reference here. Assigning a new array with identical bytes counts as a
        /// change and notifies, while editing bytes inside the current array changes nothing the
        /// setter can see.
        /// </summary>
        [DataMember]
        public byte[] Picture
        {
            get { return _picture; }
            set
            {
                if (_picture != value)
                {
                    _picture = value;
                    NotifyPropertyChanged("Picture");
                }
            }
        }

        /// <summary>
        /// FuelType is a plain int, so a new vehicle starts at 0, whereas Color and the other coded
        /// values are int? and start null.
        /// </summary>
        [DataMember]
        public int FuelType
        {
            get { return _fuelType; }
            set
            {
                if (_fuelType != value)
                {
                    _fuelType = value;
                    NotifyPropertyChanged("FuelType");
                }
            }
        }

        /// <summary>
        /// Year is an int? here, while VehicleModel keeps its Year as DateTime?, so copying between
        /// the two needs a conversion.
        /// </summary>
        [DataMember]
        public Nullable<int> Year
        {
            get { return _year; }
            set
            {
                if (_year != value)
                {
                    _year = value;
                    NotifyPropertyChanged("Year");
                }
            }
        }

        [DataMember]
        [StringLength(100)]
        public string ChassisNo
        {
            get { return _chassisNo; }
            set { if (_chassisNo != value) { _chassisNo = value; NotifyPropertyChanged("ChassisNo"); } }
        }

        [DataMember]
        [StringLength(100)]
        public string EngineNo
        {
            get { return _engineNo; }
            set { if (_engineNo != value) { _engineNo = value; NotifyPropertyChanged("EngineNo"); } }
        }

        [DataMember]
        [StringLength(100)]
        public string WofNo
        {
            get { return _wofNo; }
            set { if (_wofNo != value) { _wofNo = value; NotifyPropertyChanged("WofNo"); } }
        }

        /// <summary>
        /// DateTime equality compares the tick count and ignores Kind. Assigning the same tick
        /// count marked Utc over one marked Local is therefore treated as no change, and the old
        /// Kind stays. NextServiceDate and NextWarrantDate behave the same way.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> WofIssuedDate
        {
            get { return _wofIssuedDate; }
            set { if (_wofIssuedDate != value) { _wofIssuedDate = value; NotifyPropertyChanged("WofIssuedDate"); } }
        }

        [DataMember]
        public DateTime? NextServiceDate
        {
            get { return _nextServiceDate; }
            set { if (_nextServiceDate != value) { _nextServiceDate = value; NotifyPropertyChanged("NextServiceDate"); } }
        }

        [DataMember]
        public DateTime? NextWarrantDate
        {
            get { return _nextWarrantDate; }
            set { if (_nextWarrantDate != value) { _nextWarrantDate = value; NotifyPropertyChanged("NextWarrantDate"); } }
        }

        /// <summary>
        /// Mileage is an int with no range check in the setter, so any value, negative included, is
        /// stored as given.
        /// </summary>
        [DataMember]
        public int Mileage
        {
            get { return _mileAge; }
            set { if (_mileAge != value) { _mileAge = value; NotifyPropertyChanged("Mileage"); } }
        }

        [DataMember]
        public bool ClientOwnVehicle
        {
            get { return _clientOwnVehicle; }
            set { if (_clientOwnVehicle != value) { _clientOwnVehicle = value; NotifyPropertyChanged("ClientOwnVehicle"); } }
        }

        [DataMember]
        public bool Discontinued
        {
            get { return _discontinued; }
            set { if (_discontinued != value) { _discontinued = value; NotifyPropertyChanged("Discontinued"); } }
        }

        [DataMember]
        public Nullable<int> TransmissionType
        {
            get { return _transmissionType; }
            set { if (_transmissionType != value) { _transmissionType = value; NotifyPropertyChanged("TransmissionType"); } }
        }

        [DataMember]
        public Nullable<int> VehicleType
        {
            get { return _vehicleType; }
            set { if (_vehicleType != value) { _vehicleType = value; NotifyPropertyChanged("VehicleType"); } }
        }

        [DataMember]
        public Nullable<int> CombustionSystem
        {
            get { return _combustionSystem; }
            set { if (_combustionSystem != value) { _combustionSystem = value; NotifyPropertyChanged("CombustionSystem"); } }
        }

        [DataMember]
        public Nullable<int> SteeringSystem
        {
            get { return _steeringSystem; }
            set { if (_steeringSystem != value) { _steeringSystem = value; NotifyPropertyChanged("SteeringSystem"); } }
        }

        [DataMember]
        public bool AirCond
        {
            get { return _airCond; }
            set { if (_airCond != value) { _airCond = value; NotifyPropertyChanged("AirCond"); } }
        }
        
        /// <summary>
        /// Returns a vehicle whose Id is a new random Guid. Every other member keeps its default,
        /// so ClientId, MakeId and ModelId are Guid.Empty, the flags are false and the nullable
        /// values are null until set.
        /// </summary>
        public static Vehicle CreateNew()
        {
            return new Vehicle() { Id = Guid.NewGuid() };
        }
        #endregion
    }
}
