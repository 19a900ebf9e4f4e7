/*
 * Declares the estimate repository contract, which exposes only an IQueryable over IEstimate.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IEstimateRepository : IUnitOfWorkRepository
    {
        IQueryable<IEstimate> Find();
    }
}
