/*
 * Copies only Id and LocationName from a domain location into a new Location DTO, and returns null
 * for a null source.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class LocationConverter : IConverter<ILocation, Service.Common.DTO.Location>
    {
        public Location Convert(ILocation source)
        {
            if (source == null)
            {
                return null;
            }

            return new Location { Id = source.Id, LocationName = source.LocationName };
        }
    }
}
