/*
 * Stores product inventory items. Writes go through inventory command classes, and Find exposes
 * the system's ProductInventories. FindProductItem does not use the dynamic Query path. It wraps
 * the request in a nested QueryCommand, and the engine executes that command against its prevalent
 * system, filtering by a single product id and/or a list of ids, then paging.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class ProductInventoryRepository : PrevalenceRepository<IProductInventoryItem>, IProductInventoryRepository
    {
        public ProductInventoryRepository(PrevalenceEngine context): base(context) { }
        protected override ICommand CreateInsertCommand(IProductInventoryItem obj)
        {
            return new AddProductInventoryCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IProductInventoryItem obj)
        {
            return new UpdateProductInventoryCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IProductInventoryItem obj)
        {
            return new DeleteProductInventoryCommand(obj);
        }

        public override IQueryable<IProductInventoryItem> Find()
        {
            return this.QualetecContext.ProductInventories.AsQueryable();
        }

        public QueryResult<IProductInventoryItem> FindProductItem(FindProductInventoryRequest request)
        {
            // This uses the QueryCommand overload: the engine calls Execute on
            // FindProductItemQuery and passes in its prevalent system.
            return this.ExecuteQuery(new FindProductItemQuery(request));
        }

        private class FindProductItemQuery : QueryCommand<IProductInventoryItem>
        {
            private FindProductInventoryRequest request;
            public FindProductItemQuery(FindProductInventoryRequest request)
                : base(null)
            {
                this.request = request;
            }
            protected override IQueryable<IProductInventoryItem> Find()
            {
                return this.QualetecSystem.ProductInventories.AsQueryable();
            }

            public override object Execute(object system)
            {
                // This must be set before Find, because Find reads QualetecSystem.
                this.QualetecSystem = system as DorlaBexSystem;
                var paging = request.Paging;
                int count = 0;
                var records = this.Find();
                // Guid.Empty means no single-id filter.
                if (request.ProductId != Guid.Empty)
                {
                    records = records.Where(q => q.Id == request.ProductId);
                }
                // Both filters can apply together, and they combine as AND. If ProductId is set
                // but is not in ProductIds, the result is empty.
                if (null != request.ProductIds && request.ProductIds.Any())
                {
                    records = records.Where(q => request.ProductIds.Contains(q.Id));
                }
                if (paging != null)
                {
                    // The total is counted before Skip and Take. No ordering is applied, so pages
                    // follow the collection's own order, and without paging TotalRows is 0.
                    count = records.Count();
                    records = records.Skip(paging.Skip).Take(paging.Take);
                }
                // Records is still a deferred query over the collection.
                return new QueryResult<IProductInventoryItem> { Records = records, TotalRows = count };
            }
        }

    }
}
