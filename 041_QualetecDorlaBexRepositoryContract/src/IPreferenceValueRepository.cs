/*
 * Declares the preference value repository contract: an IQueryable over IPreferenceValue plus a
 * FindPreferenceValueRequest lookup returning a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPreferenceValueRepository : IUnitOfWorkRepository
    {
        IQueryable<IPreferenceValue> Find();
        QueryResult<IPreferenceValue> FindPreferenceValue(FindPreferenceValueRequest request);
    }
}
