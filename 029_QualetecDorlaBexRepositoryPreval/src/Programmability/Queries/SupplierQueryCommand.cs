/*
 * Runs a supplier search over the system. Execute binds the system object, takes every supplier
 * from Find, narrows them by each filled-in field of a FindSupplierRequest, then pages the result.
 * Each filter is a further Where on the same sequence, so all the filters must hold together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class SupplierQueryCommand : QueryCommand<ISupplier>
    {
        /// <summary>
        /// The base gets null, so no dynamic Query is held and this request alone drives the
        /// filtering in Execute.
        /// </summary>
        private FindSupplierRequest request;

        public SupplierQueryCommand(FindSupplierRequest request)
            : base(null)
        {
            this.request = request;
        }

        protected override IQueryable<ISupplier> Find()
        {
            return QualetecSystem.Suppliers.AsQueryable<ISupplier>();
        }

        public override object Execute(object system)
        {
            // The as cast gives null for any other type, and Find would then fail when it reads
            // QualetecSystem.
            QualetecSystem = system as DorlaBexSystem;

            var records = Find();

            var page = request.Paging;

            int totalCount = 0;

            if (!request.IncludeInActive)
            {
                records = records.Where(s => s.IsActive == true);
            }

            if (request.SupplierId != Guid.Empty)
            {
                records = records.Where(s => s.Id.Equals(request.SupplierId));
            }

            if (request.SupplierIds != null && request.SupplierIds.Any())
            {
                records = records.Where(s => request.SupplierIds.Contains(s.Id));
            }

            if (!string.IsNullOrWhiteSpace(request.SupplierCode))
            {
                records =
                    records.Where(
                        s =>
                            s.SupplierCode.Equals(request.SupplierCode,
                                StringComparison.InvariantCultureIgnoreCase));
            }

            // This substring match uses string.Contains, which is case-sensitive, unlike the code,
            // exact-name and reference matches.
            if (!string.IsNullOrWhiteSpace(request.SupplierName))
            {
                records =
                    records.Where(s => s.CompanyName.Contains(request.SupplierName));
            }

            if (!string.IsNullOrWhiteSpace(request.ExactSupplierName))
            {
                records =
                    records.Where(s => s.CompanyName.Equals(request.ExactSupplierName,
                        StringComparison.InvariantCultureIgnoreCase));
            }

            if (!string.IsNullOrWhiteSpace(request.AccountReference))
            {
                records =
                    records.Where(s => string.Equals(s.AccountingReference, request.AccountReference,
                        StringComparison.InvariantCultureIgnoreCase));
            }

            IEnumerable<ISupplier> result;

            // Date criteria taken from the request are added as a dynamic Where string with its
            // values, and only when at least one criterion was produced.
            var query = GetDateQuery(typeof(TordeMex.SupplierFilterDate), request);
            if (query.Any())
                records = records.Where(query.Translate(), query.Values());

            // Page?
            if (page != null)
            {
                // The count is taken before Skip and Take, so TotalRows is the full match count:
                // 45 matches with Skip 20 and Take 10 give TotalRows 45 and ten records, matches
                // 21 to 30. Without paging, TotalRows stays 0.
                totalCount = records.Count();
                result = records.Skip(page.Skip).Take(page.Take).AsEnumerable();
            }
            else
            {
                result = records.AsEnumerable();
            }

            return new QueryResult<ISupplier>() { Records = result, TotalRows = totalCount };
        }
    }
}
