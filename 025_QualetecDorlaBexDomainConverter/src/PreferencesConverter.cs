/*
 * Lazily maps domain preferences to Preference DTOs by calling ConvertPreference on each item in
 * turn, in source order, during enumeration.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class PreferencesConverter : IConverter<IEnumerable<IPreference>, IEnumerable<Preference>>
    {
        public IEnumerable<Preference> Convert(IEnumerable<IPreference> source)
        {
            return source.Select(p => p.ConvertPreference());
        }
    }
}
