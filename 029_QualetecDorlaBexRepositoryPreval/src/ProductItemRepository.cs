using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq.Dynamic;
using System.Collections.Generic;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    /// <summary>
    /// This class handles all operations of Prevalence Layer for ProductItem module .
    /// </summary>
    public class ProductItemRepository : PrevalenceRepository<IProductItem>, IProductItemRepository
    {
        public ProductItemRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        #region Command Method

        protected override ICommand CreateInsertCommand(IProductItem obj)
        {
            return new AddProductItemCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IProductItem obj)
        {
            return new UpdateProductItemCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IProductItem obj)
        {
            return new DeleteProductItemCommand(obj);
        }

        #endregion Command Method

        #region Queries

        public override IQueryable<IProductItem> Find()
        {
            return QualetecContext.ProductItems.AsQueryable();
        }

        protected override string GetKey()
        {
            return "Product";
        }

        /// <summary>
        /// Method to Find Product Item.
        /// </summary>
        /// <param name="request">Passes Search Criteria as parameter.</param>
        /// <returns>Returns Product Items.</returns>
        public QueryResult<IProductItem> FindProductItem(FindProductItemRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        /// <summary>
        /// Find product summary.
        /// </summary>
        /// <param name="request">Passes Search Criteria as parameter.</param>
        public QueryResult<ProductItemSummary> FindProductItemSummary(FindProductSummaryRequest request)
        {
            return ExecuteQuery(new ProductSummaryQuery(request));
        }

        /// <summary>
        /// Find Product Related Supplier
        /// </summary>
        /// <param name="request">Passes Search Criteria as parameter.</param>
        public QueryResult<IProductSupplier> FindProductSupplier(FindProductSupplierRequest request)
        {
            return ExecuteQuery(new ProductSupplierQuery(request));
        }

        /// <summary>
        /// Find Product Related Supplier
        /// </summary>
        /// <param name="request">Passes Search Criteria as parameter.</param>
        public QueryResult<ProductSupplierSummary> FindProductSupplierSummary(FindProductSupplierSummaryRequest request)
        {
            return ExecuteQuery(new ProductSupplierSummaryQuery(request));
        }

        /// <summary>
        /// Find Product Related Inventory
        /// </summary>
        /// <param name="request">Passes Search Criteria as parameter.</param>
        public QueryResult<ProductInventoryItem> FindProductInventory(FindProductInventoryRequest request)
        {
            return ExecuteQuery(new ProductInventoryQuery(request));
        }

        /// <summary>
        /// Build Query
        /// </summary>
        private Query BuildQuery(FindProductItemRequest request)
        {
            var query = new Query { Paging = request.Paging };
            var criterias = new List<Criteria>();

            if (request.ProductIds != null && request.ProductIds.Any())
            {
                criterias.Add(new TheCriteria<Guid[]>(Operator.ContainsIn) { Field = "Id", Value = request.ProductIds });
            }

            Helper.BuildCriterias(query, criterias);

            return query;
        }

        #endregion Queries
    }
}
