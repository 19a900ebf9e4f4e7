/*
 * Reads and writes payments held in the prevalent system's Payments collection. Inserts and
 * updates become AddPaymentCommand and UpdatePaymentCommand objects. Lookups go through
 * ExecuteQuery, either with a criteria Query built from the request or with the nested
 * findPaidPaymentSummary command. That command runs against the DorlaBexSystem passed to Execute
 * and left-joins each payment to its supplier. It keeps only records of the Payment type, narrows
 * them by the request's ids, number, entity and date filters, and can count, sort and page the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
	public class PayablePaymentRepository : PrevalenceRepository<IPayment>, IPayablePaymentRepository
	{
        public PayablePaymentRepository(PrevalenceEngine context) :
            base(context) 
		{
			
		}

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IPayment obj)
        {
            return new AddPaymentCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IPayment obj)
        {
            return new UpdatePaymentCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IPayment obj)
        {
            throw new NotImplementedException();
        }

        public override IQueryable<IPayment> Find()
        {
            return QualetecContext.Payments.AsQueryable();
        }

        /// <summary>
        /// Fixed key, the same for every payment this repository handles.
        /// </summary>
        protected override string GetKey()
        {
            return "IssuePayment";
        }

        public QueryResult<IPayment> FindPaidPayment(FindPaymentRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        public QueryResult<PaymentSummary> FindPaidPaymentSummary(FindPaymentSummaryRequest request)
        {
            return ExecuteQuery(new findPaidPaymentSummary(request));
        }

        /// <summary>
        /// The criteria list holds at most one entry, an Id equality test added when PaymentId is
        /// set. An empty Guid means no filter, so Helper.BuildCriterias is then given an empty
        /// list.
        /// </summary>
        private Query BuildQuery(FindPaymentRequest request)
        {
            var q = new Query();
            var criterias = new List<Criteria>();

            if (request.PaymentId != Guid.Empty)
            {
                criterias.Add(new TheCriteria<Guid>(Operator.EqualTo)
                {
                    Field = "Id",
                    Value = request.PaymentId,
                });
            }

            Helper.BuildCriterias(q, criterias);
            return q;
        }

        /// <summary>
        /// Passes a null criteria Query to the base (base(null)) and does all filtering by hand in
        /// Execute from the stored request.
        /// </summary>
        class findPaidPaymentSummary : QueryCommand<PaymentSummary>
        {
            private FindPaymentSummaryRequest request;

            public findPaidPaymentSummary(FindPaymentSummaryRequest request)
                : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<PaymentSummary> Find()
            {
                // Left outer join: the group join on EntityId collects matching suppliers into CP,
                // and DefaultIfEmpty yields one null supplier when there is no match, so every
                // payment appears. A payment repeats once for each supplier sharing its EntityId.
                var records = from p in QualetecSystem.Payments
                              join c in QualetecSystem.Suppliers on p.EntityId equals c.Id into CP
                              select new { p, CP } into a
                              from cp in a.CP.DefaultIfEmpty()
                              select new PaymentSummary()
                              {
                                  Id = a.p.Id,
                                  Amount = a.p.Amount,  
                                  EntityId = a.p.EntityId,
                                  EntityName = cp == null ? "" : cp.CompanyName,
                                  PaymentDate = a.p.PaymentDate,
                                  PaymentMethod = GetPaymentMethod(a.p.PaymentMethodId),
                                  PaymentNumber = a.p.PaymentNumber,  
                                  PaymentType = a.p.PaymentType,
                                  PaymentStatus = a.p.PaymentStatus,
                                  CreatedBy = a.p.CreatedBy,
                                  CreatedDate = a.p.CreatedDate,
                                  UpdatedBy = a.p.UpdatedBy,
                                  UpdatedDate = a.p.UpdatedDate
                              };

                return records.AsQueryable();
            }

            public override object Execute(object system)
            {
                // QualetecSystem must be set before Find, because Find reads Payments and
                // Suppliers from it. If system is of another type, the as cast leaves it null.
                QualetecSystem = system as DorlaBexSystem;
                var results = Find();
                var paging = request.Paging;
                int totalRows = 0;
                
                // Records of any other payment type in the same collection are dropped before any
                // request filter is applied.
                results = results.Where(x => x.PaymentType == (short)TordeMex.PaymentType.Payment);
                // A null or empty PaymentIds list means no id filter, not a filter that matches
                // nothing.
                if (request.PaymentIds != null && request.PaymentIds.Any())
                {
                    results = results.Where(x => request.PaymentIds.Contains(x.Id));
                }

                if (!string.IsNullOrWhiteSpace(request.PaymentNumber))
                {
                    results = results.Where(x => Helper.Like(x.PaymentNumber, request.PaymentNumber));
                }

                // EntityId is nullable. Both null and Guid.Empty leave the entity filter off.
                if (request.EntityId != null)
                {
                    if (request.EntityId.Value != Guid.Empty)
                    {
                        results = results.Where(x => x.EntityId == request.EntityId.Value);
                    }
                }

                // Date criteria are built from the request against the TordeMex.PaymentFilterDate
                // enum. When none result, the Where step is skipped.
                var query = GetDateQuery(typeof(TordeMex.PaymentFilterDate), request);
                
                if (query.Any())
                {
                    // This is a Dynamic LINQ Where: the translated string is parsed as a
                    // predicate, and the values are bound to its parameters.
                    results = results.Where(query.Translate(), query.Values());
                }

                IEnumerable<PaymentSummary> records;
                if (paging != null)
                {
                    // TotalRows is counted after every filter but before Skip/Take, so it is the
                    // full match count. Without paging it stays 0.
                    totalRows = results.Count();
                    if (!string.IsNullOrWhiteSpace(paging.OrderBy))
                        results = results.OrderBy(string.Format("{0} {1}", paging.OrderBy, paging.Descending ? "desc" : "asc"));
                    // For example, Skip 20 and Take 10 return matches 21 to 30 of the sorted,
                    // filtered set.
                    records = results.Skip(paging.Skip).Take(paging.Take);
                }
                else
                {
                    // Unpaged results are returned as the unevaluated query.
                    records = results;
                }

                return new QueryResult<PaymentSummary>()
                {
                    Records = records,
                    TotalRows = totalRows
                };
            }

            /// <summary>
            /// Turns the stored integer into a display name. CreditCard gets a spaced label, any
            /// other defined value gets its enum member name, and an undefined number gets null
            /// from Enum.GetName.
            /// </summary>
            private string GetPaymentMethod(int paymentMethodId)
            {
                string paymentMethod = "";
                var value = (TordeMex.PaymentMethod)paymentMethodId;

                if (value == TordeMex.PaymentMethod.CreditCard)
                {
                    paymentMethod = "Credit Card";
                }
                else
                {
                    paymentMethod = Enum.GetName(typeof(TordeMex.PaymentMethod), paymentMethodId);
                }

                return paymentMethod;
            }
        }
    }
}
