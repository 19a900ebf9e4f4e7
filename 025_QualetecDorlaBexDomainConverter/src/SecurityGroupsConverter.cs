/*
 * Runs ConvertSecurityGroup over each security group in parallel and keeps input order through
 * AsOrdered; the conversion happens lazily on enumeration.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class SecurityGroupsConverter : IConverter<IEnumerable<ISecurityGroup>, IEnumerable<SecurityGroup>>
    {
        public IEnumerable<SecurityGroup> Convert(IEnumerable<ISecurityGroup> source)
        {
            return source.AsParallel().AsOrdered().Select(sg => sg.ConvertSecurityGroup());
        }
    }
}
