/*
 * Converts group privilege links in parallel with ConvertGroupPrivilege; AsOrdered makes the
 * output follow input order, and the query is deferred until enumeration.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class SecurityGroupPrivilegesConverter : IConverter<IEnumerable<ISecurityGroupPrevilege>, IEnumerable<SecurityGroupPrevilege>>
    {
        public IEnumerable<SecurityGroupPrevilege> Convert(IEnumerable<ISecurityGroupPrevilege> source)
        {
            return source.AsParallel().AsOrdered().Select(gp => gp.ConvertGroupPrivilege());
        }
    }
}
