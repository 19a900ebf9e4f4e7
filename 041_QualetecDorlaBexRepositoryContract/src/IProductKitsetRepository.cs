/*
 * Declares the product kitset repository contract: an IQueryable over IProductKitItem plus a
 * FindProductKitItemRequest lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IProductKitsetRepository : IUnitOfWorkRepository
    {
        IQueryable<IProductKitItem> Find();
        QueryResult<IProductKitItem> FindProductItem(FindProductKitItemRequest request);
    }
}
