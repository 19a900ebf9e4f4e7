/*
 * Serializable location record with one LocationName that notifies on change, and a factory,
 * CeateNew, that assigns a new Guid Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Location : DataTransferObject, ILocation
    {
        string _locationName;

        /// <summary>
        /// StringLength(255) is checked only by a validator, because the setter accepts any length.
        /// </summary>
        [DataMember]
        [StringLength(255)]
        public string LocationName
        {
            get { return _locationName; }
            set
            {
                if (_locationName != value)
                {
                    _locationName = value;
                    NotifyPropertyChanged("LocationName");
                }
            }
        }

        public static Location CeateNew()
        {
            // Only Id is set, so LocationName starts as null.
            return new Location()
                {
                    Id = Guid.NewGuid()
                };
        }
    }
}
