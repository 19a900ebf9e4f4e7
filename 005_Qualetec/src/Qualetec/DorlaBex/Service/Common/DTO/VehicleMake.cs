/*
 * Represents one vehicle make, whose name setter notifies only on a real change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class VehicleMake : DataTransferObject, IVehicleMake
    {
        [DataMember]
        [StringLength(100)]
        public string Make
        {
            get { return _make; }
            set
            {
                if (_make != value)
                {
                    _make = value;
                    NotifyPropertyChanged("Make");
                }
            }
        }

        private string _make;

        /// <summary>
        /// Gives a make with a fresh random Id and a null Make name. StringLength(100) accepts the
        /// null because that check ignores null values.
        /// </summary>
        public static VehicleMake CreateNew()
        {
            return new VehicleMake(){Id = Guid.NewGuid()};
        }
    }    
}
