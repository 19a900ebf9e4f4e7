/*
 * Converts privileges in parallel via ConvertPrivileges; AsOrdered keeps the output aligned with
 * the input, and conversion waits until enumeration.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class PrivilegesConverter : IConverter<IEnumerable<IPrivilege>, IEnumerable<Privilege>>
    {
        public IEnumerable<Privilege> Convert(IEnumerable<IPrivilege> source)
        {
            return source.AsParallel().AsOrdered().Select(p => p.ConvertPrivileges());
        }
    }
}
