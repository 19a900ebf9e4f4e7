/*
 * Lazily projects domain licenses to License DTOs through each item's ConvertLicense extension;
 * nothing is converted until the result is enumerated.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class LicensesConverter : IConverter<IEnumerable<ILicense>, IEnumerable<License>>
    {
        public IEnumerable<License> Convert(IEnumerable<ILicense> source)
        {
            return source.Select(l => l.ConvertLicense());
        }
    }
}
