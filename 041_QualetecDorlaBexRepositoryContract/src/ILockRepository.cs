/*
 * Declares the lock repository contract, exposing only an IQueryable over ILock.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ILockRepository : IUnitOfWorkRepository
    {
        IQueryable<ILock> Find();
    }
}
