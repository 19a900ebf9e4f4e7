/*
 * Holds one incoming vehicle row, naming the owner, make and model as text rather than ids. Unlike
 * the other types here, it has no base class and no change notification.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class VehicleImportRecord
    {
        [DataMember]
        public string OwnerCode { get; set; }

        [DataMember]
        public string OwnerName { get; set; }
        
        [DataMember]
        public string RegistrationNumber { get; set; }

        [DataMember]
        public string Make { get; set; }

        [DataMember]
        public string Model { get; set; }

        [DataMember]
        public int? Year { get; set; }

        /// <summary>
        /// Mileage and LineNo are non-nullable ints, so a missing value arrives as 0 and cannot be
        /// told apart from a real 0.
        /// </summary>
        [DataMember]
        public int Mileage { get; set; }

        [DataMember]
        public string VinNumber { get; set; }

        [DataMember]
        public string EngineNumber { get; set; }

        [DataMember]
        public string ChassisNumber { get; set; }

        [DataMember]
        public DateTime? NextWarrantDate { get; set; }

        [DataMember]
        public DateTime? NextServiceDate { get; set; }

        [DataMember]
        public int LineNo { get; set; }

    }
}
