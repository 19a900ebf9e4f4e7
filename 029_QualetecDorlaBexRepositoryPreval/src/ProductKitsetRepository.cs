/*
 * Stores and reads kit items through a prevalence engine: inserts, updates and deletes are turned
 * into kit item command objects handed back to the base repository, and reads start from Find over
 * the context's kit item collection. FindProductItem turns a request into a Query of criteria,
 * adding each one only when its request field is set, and passes that Query to the inherited
 * ExecuteQuery.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq.Dynamic;
using System.Collections.Generic;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    /// <summary>
    /// This class handles all operations of Prevalence Layer for ProductKitset module.
    /// </summary>
    public class ProductKitsetRepository : PrevalenceRepository<IProductKitItem>, IProductKitsetRepository
    {
        public ProductKitsetRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        #region Command Method

        protected override ICommand CreateInsertCommand(IProductKitItem obj)
        {
            return new AddProductKitItemCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IProductKitItem obj)
        {
            return new UpdateProductKitItemCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IProductKitItem obj)
        {
            return new DeleteProductKitItemCommand(obj);
        }

        #endregion Command Method

        #region Queries

        /// <summary>
        /// Starting point for reads in this repository; the queryable is taken straight from the
        /// context's ProductKitItems collection.
        /// </summary>
        public override IQueryable<IProductKitItem> Find()
        {
            return QualetecContext.ProductKitItems.AsQueryable();
        }

        /// <summary>
        /// Method to Find Product Kit Item.
        /// </summary>
        /// <param name="request">Passes Search Criteria as parameter.</param>
        /// <returns>Returns Product Kit Items.</returns>
        public QueryResult<IProductKitItem> FindProductItem(FindProductKitItemRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        /// <summary>
        /// Build Query
        /// </summary>
        private Query BuildQuery(FindProductKitItemRequest request)
        {
            // Unlike the product item query, no Paging is copied from the request, so this query
            // carries no paging.
            var query = new Query();
            var criterias = new List<Criteria>();

            // A null array and an empty array both add no criterion, so an empty id list means no
            // id filter rather than matching nothing.
            if (request.KitItemIds != null && request.KitItemIds.Any())
            {
                criterias.Add(new TheCriteria<Guid[]>(Operator.ContainsIn) { Field = "Id", Value = request.KitItemIds });
            }

            // Guid.Empty stands for an unset header, so the header criterion is added only when a
            // real id is given.
            if (request.KitsetHeaderId != Guid.Empty)
            {
                criterias.Add(new TheCriteria<Guid>(Operator.Equals) { Field = "KitsetHeaderId", Value = request.KitsetHeaderId });
            }

            if (request.RelatedItemIds != null && request.RelatedItemIds.Any())
            {
                // RelatedItemIds is matched against the ProductItemId field, selecting kit items
                // whose linked product is in the list.
                criterias.Add(new TheCriteria<Guid[]>(Operator.ContainsIn) { Field = "ProductItemId", Value = request.RelatedItemIds });
            }

            // Called even when no criterion was added, so an empty list still reaches
            // Helper.BuildCriterias.
            Helper.BuildCriterias(query, criterias);

            return query;
        }

        #endregion Queries
    }
}
