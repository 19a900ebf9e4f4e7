/*
 * Declares the preference repository contract: an IQueryable over IPreference plus a
 * FindPreferenceRequest lookup returning a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPreferenceRepository : IUnitOfWorkRepository
    {
        IQueryable<IPreference> Find();
        QueryResult<IPreference> FindPreference(FindPreferenceRequest request);
    }
}
