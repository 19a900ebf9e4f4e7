/*
 * Flattens a vehicle and its client into display-ready values. Make, model, colour and fuel type
 * appear as text rather than the ids and int codes Vehicle holds, and the client's name and active
 * state are included. Its auto-properties raise no change notifications, and every one is
 * serialised.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class VehicleSummary : DataTransferObject
    {
        [DataMember]
        public Guid ClientId { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string RegistrationNo { get; set; }
        
        [DataMember]
        public string Vin { get; set; }

        [DataMember]
        public int? Year { get; set; }
     
        [DataMember]
        public string Make { get; set; }

        [DataMember]
        public string Model { get; set; }

        [DataMember]
        public string Color { get; set; }

        [DataMember]
        public string FuelType { get; set; }

        [DataMember]
        public DateTime? WofIssuedDate { get; set; }

        [DataMember]
        public int Mileage { get; set; }

        [DataMember]
        public bool Discontinued { get; set; }

        [DataMember]
        public DateTime? NextServiceDate { get; set; }

        [DataMember]
        public DateTime? NextWarrantDate { get; set; }

        [DataMember]
        public bool IsClientActive { get; set; }
    }
}
