/*
 * Builds one summary row per quote from the quote store, joined with customers and vehicles. It
 * then narrows the rows by whichever criteria the find request fills in, and optionally sorts and
 * pages them. Execute assigns QualetecSystem from its argument before calling Find, which reads
 * quotes, customers and vehicles from it, so Find depends on that assignment coming first. Each
 * filter is added to the same queryable, so all supplied criteria combine with AND.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;


namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class QuoteSummaryQuery : QueryCommand<QuoteSummary>
    {
        /// <summary>
        /// Held from construction; each filled field adds one Where clause in Execute.
        /// </summary>
        private FindQuoteSummaryRequest request;

        public QuoteSummaryQuery(FindQuoteSummaryRequest request) : base(null)
        {
            this.request = request;
        }

        protected override IQueryable<QuoteSummary> Find()
        {
            // Customer and vehicle are left joins, so a quote lacking either still appears with an
            // empty name, an empty plate and a Guid.Empty customer id. The QuoteTo join is an
            // inner join, so a quote whose QuoteTo matches no customer is left out.
            return (from q in QualetecSystem.Quotes
                    join c in QualetecSystem.Customers on q.CustomerId equals c.Id into CQ
                    from cq in CQ.DefaultIfEmpty()
                    join qt in QualetecSystem.Customers on q.QuoteTo equals qt.Id
                    join v in QualetecSystem.Vehicles on q.VehicleId equals v.Id into VQ
                    from vq in VQ.DefaultIfEmpty()
                    select new QuoteSummary
                    {
                        CustomerName = cq == null ? "" : cq.CustomerName,
                        QuoteTo = q.QuoteTo,
                        QuoteToName = qt.CustomerName,
                        Id = q.Id,
                        StatusId = q.StatusId,
                        CustomerId = cq == null ? Guid.Empty : cq.Id,
                        QuoteDate = q.QuoteDate,
                        QuoteNumber = q.QuoteNumber,
                        DeliveryDate = q.DeliveryDate,
                        ExpiryDate = q.ExpiryDate,
                        Subtotal = q.Subtotal,
                        TaxTotal = q.TaxTotal,
                        CreatedBy = q.CreatedBy,
                        CreatedDate = q.CreatedDate,
                        UpdatedBy = q.UpdatedBy,
                        UpdatedDate = q.UpdatedDate,
                        VehiclePlateNumber = vq == null ? "" : vq.RegistrationNo
                    }).AsQueryable();
        }

        public override object Execute(object system)
        {
            QualetecSystem = system as DorlaBexSystem;
            var query = Find();
            var paging = request.Paging;
            int totalRows = 0;

            // A null or empty id list means no id filter, not an empty result.
            if (request.QuoteIds != null && request.QuoteIds.Any())
            {
                query = query.Where(x => request.QuoteIds.Contains(x.Id));
            }

            // Guid.Empty means "not given"; rows with no customer carry Guid.Empty, so they are
            // dropped whenever a customer filter is set.
            if (request.CustomerId != Guid.Empty)
            {
                query = query.Where(x => x.CustomerId == request.CustomerId);
            }

            if (request.QuoteTo != Guid.Empty)
            {
                query = query.Where(x => x.QuoteTo == request.QuoteTo);
            }

            if (!string.IsNullOrWhiteSpace(request.QuoteNumber))
            {
                query = query.Where(x => Helper.Like(x.QuoteNumber, request.QuoteNumber));
            }

            if (!string.IsNullOrWhiteSpace(request.VehiclePlateNumber))
            {
                query = query.Where(x => Helper.Like(x.VehiclePlateNumber, request.VehiclePlateNumber));
            }

            if (request.StatusId.HasValue)
            {
                query = query.Where(x => x.StatusId == request.StatusId);
            }

            // When the request yields date conditions for the quote filter-date enum, they are
            // applied as one dynamic predicate with its parameter values.
            var dateQuery = GetDateQuery(typeof(TordeMex.QuoteFilterDate), request);
            if (dateQuery.Any())
            {
                query = query.Where(dateQuery.Translate(), dateQuery.Values());
            }

            IEnumerable<QuoteSummary> quotes;

            if (paging != null)
            {
                // Counted after filtering but before ordering and paging, so TotalRows is the full
                // match count; without paging it stays 0.
                totalRows = query.Count();

                if (!string.IsNullOrWhiteSpace(paging.OrderBy))
                {
                    // Builds Dynamic LINQ sort text, e.g. OrderBy "QuoteDate" with Descending true
                    // gives "QuoteDate desc".
                    query = query.OrderBy(string.Format("{0} {1}", paging.OrderBy, paging.Descending ? "desc" : "asc"));
                }

                // With Skip 20 and Take 10 this yields rows 21 to 30; with a blank OrderBy the
                // page follows join order.
                quotes = query.Skip(paging.Skip).Take(paging.Take);
            }
            else
            {
                quotes = query;
            }


            // Records is the query itself, so rows are read only when the caller enumerates them.
            return new QueryResult<QuoteSummary>
            {
                Records = quotes,
                TotalRows = totalRows
            };
        }

        
    }
}
