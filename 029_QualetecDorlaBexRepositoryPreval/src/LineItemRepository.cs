/*
 * Stores line items and answers searches on them directly with LINQ. The factory overrides wrap an
 * item in its add, update or delete command. FindLineItem narrows Find's collection by ids and by
 * action, orders the result by Sequence, and pages it itself rather than building a Query.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class LineItemRepository : PrevalenceRepository<ILineItem>, ILineItemRepository
    {
        public LineItemRepository(PrevalenceEngine context) : base(context){}

        protected override ICommand CreateInsertCommand(ILineItem obj)
        {
            return new AddLineItemCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ILineItem obj)
        {
            return new UpdateLineItemCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(ILineItem obj)
        {
            return new DeleteLineItemCommand(obj);
        }

        public override IQueryable<ILineItem> Find()
        {
            return QualetecContext.LineItems.AsQueryable();
        }

        public QueryResult<ILineItem> FindLineItem(FindLineItemRequest request)
        {
            var records = Find();

            var paging = request.Paging;
            int totalRows = 0;

            if (request.LineItemIds != null && request.LineItemIds.Any())
            {
                records = records.Where(i => request.LineItemIds.Contains(i.Id));
            }

            if (request.ActionId != Guid.Empty)
            {
                records = records.Where(i => i.ActionId == request.ActionId);
            }

            // Ordering comes before Skip and Take so that each page is a fixed slice of the
            // Sequence order.
            records = records.OrderBy(i => i.Sequence);

            // TotalRows is counted before paging, so it holds the full match count. For example,
            // 35 matches with Skip 20 and Take 10 give TotalRows 35 and ten records. Without
            // paging, every match is returned and TotalRows stays 0.
            if (paging != null)
            {
                totalRows = records.Count();
                records = records.Skip(paging.Skip).Take(paging.Take);
            }

            return new QueryResult<ILineItem>()
            {
                Records = records,
                TotalRows = totalRows
            };
        }
    }
}
