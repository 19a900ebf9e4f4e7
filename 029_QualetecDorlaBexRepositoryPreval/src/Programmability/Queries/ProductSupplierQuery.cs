/*
 * Builds a query over the stored product-supplier records, selecting by product id when the
 * request supplies one and otherwise adding no criteria at all.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class ProductSupplierQuery : QueryCommand<IProductSupplier>
    {
        public ProductSupplierQuery(FindProductSupplierRequest request) : base(BuildQuery(request))
        {
        }

        protected override IQueryable<IProductSupplier> Find()
        {
            return QualetecSystem.ProductSuppliers.AsQueryable();
        }

        private static Query BuildQuery(FindProductSupplierRequest request)
        {
            var query = new Query();

            // An empty Guid counts as no product given, so the query is returned with no criteria
            // added.
            if (request.ProductId != Guid.Empty)
                query.AddQuery(new TheCriteria<Guid> { Field = "ProductId", Value = request.ProductId });

            return query;
        }
    }
}
