/*
 * Repository contract for custom list types that offers only the IQueryable Find.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ICustomListTypeRepository : IUnitOfWorkRepository
    {
        IQueryable<ICustomListType> Find();
    }
}
