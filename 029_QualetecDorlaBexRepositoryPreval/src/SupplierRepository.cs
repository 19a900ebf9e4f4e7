/*
 * Connects suppliers to the prevalence engine. Inserts, updates and deletes are wrapped as command
 * objects and handed to the base repository. Reads come from the context's Suppliers collection,
 * and numbers come from SupplierNumberGenerator under the key "Supplier". Two private query
 * commands build paged results: one projects suppliers to name and contact rows, the other to
 * summaries with a computed balance, filtered by active flag, ids, code, name and dates. In both,
 * Execute sets QualetecSystem from its argument before calling Find, because Find reads the
 * suppliers from it.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class SupplierRepository : PrevalenceRepository<ISupplier>, ISupplierRepository
    {
        public SupplierRepository(PrevalenceEngine context) : base(context) { }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(ISupplier obj)
        {
            return new AddSupplierCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(ISupplier obj)
        {
            return new UpdateSupplierCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(ISupplier obj)
        {
            return new DeleteSupplierCommand(obj);
        }

        public override IQueryable<ISupplier> Find()
        {
            // Unfiltered source over every stored supplier; the summary queries read
            // QualetecSystem instead of this property.
            return QualetecContext.Suppliers.AsQueryable<ISupplier>();
        }

        protected override string GetKey()
        {
            return "Supplier";
        }

        /// <summary>
        /// Generator bound to the same engine as the repository.
        /// </summary>
        protected override INumberGenerator<string> CreateNumberGenerator(PrevalenceEngine context)
        {
            return new SupplierNumberGenerator(context);
        }


        public QueryResult<ISupplier> FindSupplier(FindSupplierRequest request)
        {
            return ExecuteQuery(new SupplierQueryCommand(request));
        }

        public QueryResult<SupplierSummary> FindSupplierSummary(FindSupplierSummaryRequest request)
        {
            return ExecuteQuery(new SupplierSummaryQuery(request));
        }

        public QueryResult<EntitySummaryName> FindSupplierNameSummary(FindEntitySummaryNameRequest request)
        {
            return ExecuteQuery(new SupplierNameSummaryQuery(request));
        }

        /// <summary>
        /// Projects each supplier to id, company name, email and work phone; of the request it
        /// reads only Paging.
        /// </summary>
        private class SupplierNameSummaryQuery : QueryCommand<EntitySummaryName>
        {
            private FindEntitySummaryNameRequest request;
            public SupplierNameSummaryQuery(FindEntitySummaryNameRequest request)
                : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<EntitySummaryName> Find()
            {
                return QualetecSystem.Suppliers.Select(c => new EntitySummaryName
                {
                    Id = c.Id,
                    Description = c.CompanyName,
                    Email = c.Email,
                    Phone = c.WorkPhone == null ? "" : c.WorkPhone.ToString()
                })
                .AsQueryable<EntitySummaryName>();
            }

            public override object Execute(object system)
            {
                // Must be set before Find runs. If the argument is not a DorlaBexSystem, `as`
                // yields null and Find then throws a NullReferenceException.
                QualetecSystem = system as DorlaBexSystem;
                var p = request.Paging;
                int totalRows = 0;

                var q = Find();

                // Without paging, every row is returned and TotalRows stays 0. With paging, the
                // count is taken before Skip/Take: 45 suppliers with Skip 20 and Take 10 give 10
                // records and TotalRows 45. No sort is applied, so pages follow collection order.
                if (p != null)
                {
                    totalRows = q.Count();

                    q = q.Skip(p.Skip).Take(p.Take);
                }

                return new QueryResult<EntitySummaryName>()
                {
                    Records = q,
                    TotalRows = totalRows
                };
            }
        }

        /// <summary>
        /// Each filter below narrows the query left by the one before it; sorting and paging come
        /// last.
        /// </summary>
        private class SupplierSummaryQuery : QueryCommand<SupplierSummary>
        {
            private FindSupplierSummaryRequest request;
            public SupplierSummaryQuery(FindSupplierSummaryRequest request)
                : base(null)
            {
                this.request = request;
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                var q = Find();

                // Inactive suppliers are dropped unless IncludeInActive is true.
                if (!request.IncludeInActive)
                    q = q.Where<SupplierSummary>(s => s.IsActive == true);

                // A null or empty id list means no id filter, not "match nothing".
                if (request.SupplierIds != null && request.SupplierIds.Any())
                    q = q.Where<SupplierSummary>(s => request.SupplierIds.Contains(s.Id));

                // Case-insensitive substring match; a blank or whitespace-only code means no
                // filter. The name filter below works the same way.
                if (!string.IsNullOrWhiteSpace(request.SupplierCode))
                    q = q.Where<SupplierSummary>(s => s.SupplierCode.ToLower().Contains(request.SupplierCode.ToLower()));

                if (!string.IsNullOrWhiteSpace(request.SupplierName))
                    q = q.Where<SupplierSummary>(s => s.SupplierName.ToLower().Contains(request.SupplierName.ToLower()));

                // Date criteria are built against the SupplierFilterDate enum and applied as a
                // Dynamic LINQ predicate string with its parameter values, only when any exist.
                var dateQuery = GetDateQuery(typeof(TordeMex.SupplierFilterDate), request);
                if (dateQuery.Any())
                    q = q.Where(dateQuery.Translate(), dateQuery.Values());

                var p = request.Paging;
                int totalRows = 0;
                if (p != null)
                {
                    // Counted after all filters but before sorting and paging.
                    totalRows = q.Count();

                    if (!string.IsNullOrWhiteSpace(p.OrderBy))
                    {
                        // Builds a Dynamic LINQ sort string. For example, OrderBy "SupplierName"
                        // with Descending true gives "SupplierName desc". The name must match a
                        // SupplierSummary property. Without paging, no sort is applied.
                        q = q.OrderBy(string.Format("{0} {1}", p.OrderBy, p.Descending ? "desc" : "asc"));
                    }

                    q = q.Skip(p.Skip).Take(p.Take);
                }


                return new QueryResult<SupplierSummary>()
                {
                    Records = q,
                    TotalRows = totalRows
                };
            }

            /// <summary>
            /// Balance is computed for each projected supplier, so every row runs
            /// GetSupplierBalance over the invoices and payments.
            /// </summary>
            protected override IQueryable<SupplierSummary> Find()
            {
                return QualetecSystem.Suppliers.Select(s => new SupplierSummary
                {
                    Id = s.Id,
                    SupplierCode = s.SupplierCode,
                    SupplierName = s.CompanyName,
                    Mobile = s.Mobile == null ? "" : s.Mobile.ToString(),
                    PhoneWork = s.WorkPhone == null ? "" : s.WorkPhone.ToString(),
                    Address = s.Address == null ? "" : s.Address.DisplayAddress,
                    IsActive = s.IsActive,
                    Balance = GetSupplierBalance(s.Id),
                    CreatedDate = s.CreatedDate
                }).AsQueryable<SupplierSummary>();
            }

            /// <summary>
            /// Only non-void items count: invoice subtotal plus tax, minus supplier payments, plus
            /// outstanding credit-note payments. Invoices of 500+50, payments of 300 and credits of
            /// 20 give 270. A supplier with no matching rows gets 0, since each Sum over an empty
            /// sequence is 0.
            /// </summary>
            private decimal GetSupplierBalance(Guid id)
            {
                var invoice = QualetecSystem.SupplierInvoices.Where(i => i.SupplierId.Equals(id) && !i.IsVoid)
                    .Sum(i => i.Subtotal + i.TaxTotal);

                var payment = QualetecSystem.Payments.Where(p => p.EntityId == id && p.PaymentType == (int)TordeMex.PaymentType.Supplier && !p.IsVoid)
                    .Sum(p => p.Amount);

                var credit = QualetecSystem.Payments.Where(p => p.EntityId == id && p.PaymentType == (int)TordeMex.PaymentType.OutStandingCreditNote && !p.IsVoid)
                    .Sum(p => p.Amount);
                return invoice - payment + credit;
            }
        }
    }
}
