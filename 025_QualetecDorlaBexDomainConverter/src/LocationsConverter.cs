/*
 * Lazily maps domain locations to Location DTOs by calling each item's ConvertLocations extension
 * once per element when the result is enumerated.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class LocationsConverter : IConverter<IEnumerable<ILocation>, IEnumerable<Location>>
    {
        public IEnumerable<Location> Convert(IEnumerable<ILocation> source)
        {
            return source.Select(l => l.ConvertLocations());
        }
    }
}
