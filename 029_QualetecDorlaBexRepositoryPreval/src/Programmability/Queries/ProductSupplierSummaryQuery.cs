/*
 * Builds summary rows for product-supplier records, each carrying the product description,
 * supplier company name and cost. The filter from the request is built separately in BuildQuery
 * and handed to the base class.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class ProductSupplierSummaryQuery : QueryCommand<ProductSupplierSummary>
    {
        public ProductSupplierSummaryQuery(FindProductSupplierSummaryRequest request) : base(BuildQuery(request)) {}

        protected override IQueryable<ProductSupplierSummary> Find()
        {
            // The left joins keep a record whose product or supplier is not found; that row's
            // Product or Supplier is then null.
            return (from ps in QualetecSystem.ProductSuppliers
                    join p in QualetecSystem.ProductItems on ps.ProductId equals p.Id into PP
                    from pp in PP.DefaultIfEmpty()
                    join s in QualetecSystem.Suppliers on ps.SupplierId equals s.Id into SP
                    from sp in SP.DefaultIfEmpty()
                    select new ProductSupplierSummary
                    {
                        // Id holds the product id, not a record id, so the "Id" criterion in
                        // BuildQuery matches on product.
                        Id = ps.ProductId,
                        Product = pp == null ? null : pp.ProductDescription,
                        Supplier = sp == null ? null : sp.CompanyName ,
                        Cost = ps.Cost
                    }).AsQueryable();
        }

        private static Query BuildQuery(FindProductSupplierSummaryRequest request)
        {
            var query = new Query();

            // An empty Guid adds no criterion.
            if (request.ProductId != Guid.Empty)
                query.AddQuery(new TheCriteria<Guid> { Field = "Id", Value = request.ProductId });

            return query;
        }
    }
}
