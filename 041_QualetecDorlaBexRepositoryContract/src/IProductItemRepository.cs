/*
 * Declares the product item repository contract: a query root over IProductItem and lookups for
 * items, suppliers and inventory, each returning a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IProductItemRepository : IUnitOfWorkRepository
    {
        IQueryable<IProductItem> Find();
        QueryResult<IProductItem> FindProductItem(FindProductItemRequest request);
        QueryResult<ProductItemSummary> FindProductItemSummary(FindProductSummaryRequest request);
        /// <summary>
        /// Supplier lookups live on this repository and return either IProductSupplier entities or
        /// ProductSupplierSummary DTOs.
        /// </summary>
        QueryResult<IProductSupplier> FindProductSupplier(FindProductSupplierRequest request);
        QueryResult<ProductSupplierSummary> FindProductSupplierSummary(FindProductSupplierSummaryRequest request);
        /// <summary>
        /// Takes the same FindProductInventoryRequest as
        /// IProductInventoryRepository.FindProductItem but yields the concrete ProductInventoryItem
        /// type.
        /// </summary>
        QueryResult<ProductInventoryItem> FindProductInventory(FindProductInventoryRequest request);
    }
}
