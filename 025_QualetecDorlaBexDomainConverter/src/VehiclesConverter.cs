/*
 * Converts a sequence of IVehicle items to Vehicle items in parallel.
 */
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.DomainConverter
{
    using System;

    public class VehiclesConverter : IConverter<IEnumerable<IVehicle>, IEnumerable<Vehicle>>
    {
        public IEnumerable<Vehicle> Convert(IEnumerable<IVehicle> source)
        {
            // A null source throws at once, while conversion is deferred until enumeration and
            // AsOrdered keeps the source order.
            return source.AsParallel().AsOrdered().Select(v =>  v.ConvertVehicle());
        }
    }
}
