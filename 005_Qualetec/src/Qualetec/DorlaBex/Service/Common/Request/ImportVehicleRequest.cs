/*
 * Carries an array of vehicle import records so that many vehicles can be imported in one request.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class ImportVehicleRequest : RequestBase 
    {
        [DataMember]
        public VehicleImportRecord[] VehicleRecords { get; set; }
    }
}
