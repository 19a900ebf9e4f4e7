/*
 * Converts user credentials in parallel through ConvertUser; AsOrdered keeps results in input
 * order, and nothing runs until the sequence is enumerated.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class UsersConverter : IConverter<IEnumerable<IUserCredential>, IEnumerable<UserCredential>>
    {
        public IEnumerable<UserCredential> Convert(IEnumerable<IUserCredential> source)
        {
            return source.AsParallel().AsOrdered().Select(u => u.ConvertUser());
        }
    }
}
