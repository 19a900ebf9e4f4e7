/*
 * Maps one IVehicle onto a newly created Vehicle and leaves populating it to Helper.Convert.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Service.Common;

    public class VehicleConverter : IConverter<IVehicle, Vehicle>
    {
        public Vehicle Convert(IVehicle source)
        {
            // A null source returns null rather than an empty Vehicle.
            if (source == null)
            {
                return null;
            }

            var destination = new Vehicle();

            Helper.Convert(source, destination);

            return destination;
        }
    }
}
