/*
 * Declares the product inventory repository contract: an IQueryable over IProductInventoryItem
 * plus one request-based lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IProductInventoryRepository : IUnitOfWorkRepository
    {
        IQueryable<IProductInventoryItem> Find();
        /// <summary>
        /// Named FindProductItem but takes a FindProductInventoryRequest and returns inventory
        /// items.
        /// </summary>
        QueryResult<IProductInventoryItem> FindProductItem(FindProductInventoryRequest request);
    }
}
