/*
 * Describes one model of a make, linked by MakeId, with change-notifying setters for its own
 * fields. ModelId reads and writes Id directly, and CreateNew fills that Id with a new random
 * Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class VehicleModel : DataTransferObject, IVehicleModel
    {
        private Guid _makeId;        
        private DateTime? _year;
        private string _model;
        private string _engine;

        #region Properties
        
        /// <summary>
        /// The getter and setter bypass the compare-and-notify pattern used by the other
        /// properties. Both names always carry the same value, and any notification on assignment
        /// comes only from Id's own setter.
        /// </summary>
        [DataMember]
        public Guid ModelId
        {
            get { return Id; }
            set { Id = value; }
        }

        [DataMember]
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
        /// Year is a DateTime? rather than a number, so holding just a model year means choosing a
        /// date within it, for example 1 January 2015.
        /// </summary>
        [DataMember]
        public DateTime? Year
        {
            get
            {
                return _year;
            }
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
        public string Model
        {
            get { return _model; }
            set
            {
                if (_model != value)
                {
                    _model = value;
                    NotifyPropertyChanged("Model");
                }
            }
        }

        [DataMember]
        [StringLength(100)]
        public string Engine
        {
            get { return _engine; }
            set
            {
                if (_engine != value)
                {
                    _engine = value;
                    NotifyPropertyChanged("Engine");
                }
            }
        }

        #endregion
        #region Static methods

        /// <summary>
        /// Returns a model with a new random Id, which ModelId then reports. MakeId stays
        /// Guid.Empty until set.
        /// </summary>
        public static VehicleModel CreateNew()
        {
            return new VehicleModel(){Id = Guid.NewGuid()};
        }

        #endregion
    }
}
