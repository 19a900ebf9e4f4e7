/*
 * Request that carries an array of vehicles, with make, model and customer name passed as separate
 * strings alongside them.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateVehicleRequest : RequestBase
    {
        [DataMember]
        public Vehicle[] Vehicles { get; set; }

        [DataMember]
        public string Make { get; set; }

        [DataMember]
        public string Model { get; set; }

        [DataMember]
        public string CustomerName { get; set; }
    }
}
