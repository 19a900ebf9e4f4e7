/*
 * Builds a one-line label for a vehicle from its make, model and plate, with change-notifying
 * setters for those parts.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class VehicleNameSummary : DataTransferObject
    {
        private string _plateNumber;
        private string _make;
        private string _model;

        /// <summary>
        /// DisplayName has no DataMember and no backing field, so it is rebuilt on every read and
        /// is not serialised. The setters notify their own names but never DisplayName.
        /// </summary>
        public string DisplayName
        {
            get { return getDisplayName(); }
        }


        [DataMember]
        public Guid ClientId { get; set;}

        [DataMember]
        public string PlateNumber
        {
            get
            {
                return _plateNumber;
            }
            set
            {
                if (_plateNumber != value)
                {
                    _plateNumber = value;
                    NotifyPropertyChanged("PlateNumber");
                }
            }
        }

        [DataMember]
        public string Make
        {
            get
            {
                return _make;
            }
            set
            {
                if (_make != value)
                {
                    _make = value;
                    NotifyPropertyChanged("Make");
                }
            }
        }

        [DataMember]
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

        /// <summary>
        /// For make "Alpha", model "Beta" and plate "XY1234", this yields "Alpha, Beta: XY1234". A
        /// null part formats as empty, so a missing make gives ", Beta: XY1234".
        /// </summary>
        private string getDisplayName()
        {
            return String.Format("{0}, {1}: {2}", _make, _model, _plateNumber);
        }
    }
}
