/*
 * Declares the item category repository contract: an IQueryable over IItemCategory plus a
 * FindCategoryRequest lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IItemCategoryRepository : IUnitOfWorkRepository
    {
        IQueryable<IItemCategory> Find();
        QueryResult<IItemCategory> FindCategory(FindCategoryRequest request);
    }
}
