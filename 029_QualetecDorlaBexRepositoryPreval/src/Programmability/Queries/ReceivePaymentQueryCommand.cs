/*
 * Lists received, non-void payments as summaries carrying the name of the customer each payment
 * belongs to. The list is narrowed by optional request criteria, then optionally sorted and paged.
 * Execute sets QualetecSystem from its argument before Find reads payments and customers from it.
 * Each payment's method id is turned into display text during the projection.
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
    public class ReceivePaymentQueryCommand : QueryCommand<PaymentSummary>
    {
        private FindPaymentSummaryRequest request;

        public ReceivePaymentQueryCommand(FindPaymentSummaryRequest request) : base(null)
        {
            this.request = request;
        }

        protected override IQueryable<PaymentSummary> Find()
        {
            // Left join on EntityId: a payment whose entity matches no customer keeps an empty
            // EntityName instead of being dropped.
            return (from p in QualetecSystem.Payments
                    join c in QualetecSystem.Customers on p.EntityId equals c.Id into CP
                    from cp in CP.DefaultIfEmpty()
                    select new PaymentSummary
                    {
                        Id = p.Id,
                        Amount = p.Amount,
                        EntityId = p.EntityId,
                        EntityName = cp == null ? "" : cp.CustomerName,
                        PaymentDate = p.PaymentDate,
                        PaymentMethod = GetPaymentMethod(p.PaymentMethodId),
                        PaymentNumber = p.PaymentNumber,
                        PaymentType = p.PaymentType,
                        PaymentStatus = p.PaymentStatus,
                        IsVoid = p.IsVoid,
                        CreatedBy = p.CreatedBy,
                        CreatedDate = p.CreatedDate,
                        UpdatedBy = p.UpdatedBy,
                        UpdatedDate = p.UpdatedDate
                    }).AsQueryable();
        }

        /// <summary>
        /// Casts the stored id to the payment-method enum. CreditCard gets the spaced label "Credit
        /// Card", and any other value gets its enum member name. Enum.GetName returns null for an
        /// id that no member defines.
        /// </summary>
        private string GetPaymentMethod(int paymentMethodId)
        {
            string result = "";

            TordeMex.PaymentMethod method = (TordeMex.PaymentMethod)paymentMethodId;

            if (method == TordeMex.PaymentMethod.CreditCard)
            {
                result = "Credit Card";
            }
            else
                result = Enum.GetName(typeof(TordeMex.PaymentMethod), paymentMethodId);


            return result;
        }

        public override object Execute(object system)
        {
            QualetecSystem = system as DorlaBexSystem;
            var query = Find();
            var paging = request.Paging;
            int totalRows = 0;

            // Applied before every optional filter, so results never include voided payments or
            // types other than Receive, whatever the request holds.
            query = query.Where(x => x.PaymentType == (int)TordeMex.PaymentType.Receive && x.IsVoid == false);

            // A null or empty id list adds no filter.
            if (request.PaymentIds != null && request.PaymentIds.Any())
            {
                query = query.Where(x => request.PaymentIds.Contains(x.Id));
            }

            if (!string.IsNullOrWhiteSpace(request.PaymentNumber))
            {
                query = query.Where(x => Helper.Like(x.PaymentNumber, request.PaymentNumber));
            }

            // A null EntityId and a Guid.Empty EntityId both mean no entity filter.
            if (request.EntityId.HasValue)
            {
                if (request.EntityId.Value != Guid.Empty)
                {
                    query = query.Where(x => x.EntityId == request.EntityId.Value);
                }
            }

            // Date conditions come from the payment filter-date enum and the request; none means
            // no date filter.
            var dateQuery = GetDateQuery(typeof(TordeMex.PaymentFilterDate), request);
            if (dateQuery.Any())
            {
                query = query.Where(dateQuery.Translate(), dateQuery.Values());
            }

            IEnumerable<PaymentSummary> payments;

            if (paging != null)
            {
                // Counted after all filters but before ordering and paging; it stays 0 when Paging
                // is null.
                totalRows = query.Count();

                if (!string.IsNullOrWhiteSpace(paging.OrderBy))
                {
                    // For example, OrderBy "Amount" with Descending false becomes "Amount asc" for
                    // Dynamic LINQ.
                    query = query.OrderBy(string.Format("{0} {1}", paging.OrderBy, paging.Descending ? "desc" : "asc"));
                }

                payments = query.Skip(paging.Skip).Take(paging.Take);
            }
            else
            {
                payments = query;
            }

            // Records is deferred, so GetPaymentMethod runs for each row only when the caller
            // enumerates it.
            return new QueryResult<PaymentSummary>
            {
                Records = payments,
                TotalRows = totalRows
            };
        }
    }
}
