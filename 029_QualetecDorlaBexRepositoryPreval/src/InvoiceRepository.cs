/*
 * Stores and queries invoices held by a prevalence engine. Inserts, edits and deletes are turned
 * into add, edit and delete command objects, and reads run through nested query commands. Each
 * query's Execute casts the passed system to DorlaBexSystem and stores it in QualetecSystem before
 * calling Find, because Find reads from that field. It then narrows the queryable with one Where
 * per populated request field, so the filters combine with AND, and wraps the result in a
 * QueryResult. The summary query also joins customers and vehicles and can page its results, while
 * the due query keeps only closed or posted invoices.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;

using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    /// <summary>
    /// Invoice Repository Class
    /// </summary>
    public class InvoiceRepository : PrevalenceRepository<IInvoice>, IInvoiceRepository
    {
        /// <summary>
        /// Constructor for InvoiceRepository class
        /// </summary>
        /// <param name="context">PrevalenceEngine</param>
        public InvoiceRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        /// <summary>
        /// Create add invoice command
        /// </summary>
        /// <param name="obj">Invoice</param>
        /// <returns>ICommand</returns>
        protected override ICommand CreateInsertCommand(IInvoice obj)
        {
            // Only builds the command around the invoice; the invoice collection is not touched
            // here.
            return new AddInvoiceCommand(obj);
        }

        /// <summary>
        /// Create edit invoice command
        /// </summary>
        /// <param name="obj">Invoice</param>
        /// <returns>ICommand</returns>
        protected override ICommand CreateUpdateCommand(IInvoice obj)
        {
            // Edits are expressed as a separate command type, mirroring the insert path.
            return new EditInvoiceCommand(obj);
        }

        /// <summary>
        /// Create delete invoice command
        /// </summary>
        /// <param name="obj">Invoice</param>
        /// <returns>ICommand</returns>
        protected override ICommand CreateDeleteCommand(IInvoice obj)
        {
            // Deletion likewise only returns a command that carries the invoice to remove.
            return new DeleteInvoiceCommand(obj);
        }

        /// <summary>
        /// Get all Invoices
        /// </summary>
        /// <returns>Invoices</returns>
        public override IQueryable<IInvoice> Find()
        {
            // Returns every invoice in the context with no filtering; the request-driven queries
            // below read from the prevalent system passed to Execute instead.
            return QualetecContext.Invoices.AsQueryable();
        }

        ///<inheritdoc/>
        protected override string GetKey()
        {
            return "Invoice";
        }

        /// <summary>
        /// Find Invoice
        /// </summary>
        /// <param name="request">FindInvoiceRequest</param>
        /// <returns>QueryResult</returns>
        public QueryResult<IInvoice> FindInvoice(FindInvoiceRequest request)
        {
            // Delegates to the nested FindInvoiceQuery, which filters only by invoice id or id
            // list and does no paging.
            return ExecuteQuery(new FindInvoiceQuery(request));
        }

        /// <summary>
        /// Find Invoice Summary
        /// </summary>
        /// <param name="request">FindInvoiceSummaryRequest</param>
        /// <returns>QueryResult of InvoiceSummary</returns>
        public QueryResult<InvoiceSummary> FindInvoiceSummay(FindInvoiceSummaryRequest request)
        {
            // Runs the joined summary query, the only query here that applies paging and sets
            // TotalRows.
            return ExecuteQuery<InvoiceSummary>(new InvoiceSummaryQuery(request));
        }

        /// <summary>
        /// Find Due Summary
        /// </summary>
        /// <param name="request">FindInvoiceDueRequest</param>
        /// <returns>QueryResult of InvoiceDueSummary</returns>
        public QueryResult<InvoiceDueSummary> FindInvoiceDueSummary(FindInvoiceDueRequest request)
        {
            // Runs the due-summary query, which keeps only closed or posted invoices that are not
            // void.
            return ExecuteQuery<InvoiceDueSummary>(new InvoiceDueSummaryQuery(request));
        }

        /// <summary>
        ///  FindInvoiceQuery class
        /// </summary>
        private class FindInvoiceQuery : QueryCommand<IInvoice>
        {
            /// <summary>
            /// FindInvoiceRequest instance
            /// </summary>
            private FindInvoiceRequest request;

            /// <summary>
            /// FindInvoiceQuery constructor
            /// </summary>
            /// <param name="request">FindInvoiceRequest</param>
            public FindInvoiceQuery(FindInvoiceRequest request) : base(null) { this.request = request; }

            /// <summary>
            /// Find all Invoices
            /// </summary>
            /// <param name="system">DorlaBexSystem</param>
            /// <returns>QueryResult of Invoice</returns>
            public override object Execute(object system)
            {
                // QualetecSystem must be set before Find is called, since Find reads Invoices from
                // it.
                QualetecSystem = system as DorlaBexSystem;

                var query = Find();

                // Guid.Empty means "no single id requested", so this filter is skipped.
                if (request.InvoiceId != Guid.Empty)
                    query = query.Where(q => q.Id == request.InvoiceId);

                // A null or empty id list skips the filter; if both an id and a list are given,
                // both filters apply, so the id must also appear in the list.
                if (request.InvoiceIds != null && request.InvoiceIds.Any())
                    query = query.Where(q => request.InvoiceIds.Contains(q.Id));

                // Records stays an unexecuted query, and TotalRows is left at its default because
                // no paging or count is done here.
                var res =  new QueryResult<IInvoice>()
                {
                    Records = query
                };

                return res;
            }

            /// <summary>
            /// Find All Invoices
            /// </summary>
            /// <returns>IQueryable of Invoices</returns>
            protected override IQueryable<IInvoice> Find()
            {
                return QualetecSystem.Invoices.AsQueryable();
            }
        }

        /// <summary>
        /// InvoiceSummaryQuery
        /// </summary>
        private class InvoiceSummaryQuery : QueryCommand<InvoiceSummary>
        {
            /// <summary>
            /// FindInvoiceSummaryRequest
            /// </summary>
            private FindInvoiceSummaryRequest _request;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="request">FindInvoiceSummaryRequest</param>
            public InvoiceSummaryQuery(FindInvoiceSummaryRequest request) : base(null) { _request = request; }

            /// <summary>
            /// Find all Invoice summary
            /// </summary>
            /// <returns>IQueryable of InvoiceSummary</returns>
            protected override IQueryable<InvoiceSummary> Find()
            {
                // Both customer joins are inner joins, so an invoice is dropped if its CustomerId
                // or its InvoiceTo matches no customer. The vehicle join is a group join followed
                // by DefaultIfEmpty, making it a left join, and v.Id is cast to Guid? so it can be
                // compared with the invoice's VehicleId.
                return (
                    (from i in QualetecSystem.Invoices
                        join c in QualetecSystem.Customers on i.CustomerId equals c.Id
                        join it in QualetecSystem.Customers on i.InvoiceTo equals it.Id
                        join v in QualetecSystem.Vehicles
                            on i.VehicleId equals (Guid?)v.Id into dv
                        from vi in dv.DefaultIfEmpty()
                        select new InvoiceSummary
                        {
                            // For cash-sales invoices, the name combines the customer record's
                            // name with the name stored on the invoice; for example, "Cash" and
                            // "Walk-in" give "Cash (Walk-in)". TotalDue is computed as Subtotal
                            // plus TaxTotal (100 + 15 gives 115), a missing vehicle yields
                            // Guid.Empty and an empty plate, and the audit dates are converted to
                            // local time.
                            Id = i.Id,
                            CustomerId = i.CustomerId,
                            CustomerName = (i.CustomerId != RepositorySession.CashSalesId ? c.CustomerName : String.Format("{0} ({1})", c.CustomerName, i.CustomerName)),
                            InvoiceDate = i.InvoiceDate,
                            DueDate = i.DueDate,
                            InvoiceNumber = i.InvoiceNumber,
                            InvoiceTo = i.InvoiceTo,
                            InvoiceToName = (i.InvoiceTo != RepositorySession.CashSalesId ? it.CustomerName : String.Format("{0} ({1})", it.CustomerName, i.CustomerName)),
                            Subtotal = i.Subtotal,
                            TaxTotal = i.TaxTotal,
                            TotalDue = (i.Subtotal + i.TaxTotal),
                            VehicleId = vi == null ? Guid.Empty : vi.Id,
                            PlateNumber = vi == null ? "" : vi.RegistrationNo,
                            InvoiceStatus = i.StatusId,
                            InvoiceCategory = i.InvoiceCategory,
                            InvoiceType = i.InvoiceType,
                            IsVoid = i.IsVoid,
                            ExportedDate = i.ExportedDate,
                            PaidAmount = i.PaidAmount,
                            WorkOrderId = i.WorkOrderId,
                            DefaultReportId = i.DefaultReportId,
                            CreatedBy = i.CreatedBy,
                            CreatedDate = i.CreatedDate.ToLocalTime(),
                            UpdatedBy = i.UpdatedBy,
                            UpdatedDate = i.UpdatedDate.ToLocalTime()
                        })).AsQueryable();
            }

            /// <summary>
            /// Find Invoice summaries based on the request
            /// </summary>
            /// <param name="system">QualetecSystem</param>
            /// <returns>QueryResult of InvoiceSummary</returns>
            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;
                var query = Find();

                // Paging is read once here; when it is null, count stays 0 and every matching row
                // is returned.
                var paging = _request.Paging;
                var count = 0;

                if (_request.InvoiceIds != null && _request.InvoiceIds.Any())
                    query = query.Where(i => _request.InvoiceIds.Contains(i.Id));

                // Text filters are applied only when the request string has visible characters;
                // empty or whitespace-only strings skip them.
                if (!String.IsNullOrWhiteSpace(_request.InvoiceNumber))
                    query = query.Where(i => i.InvoiceNumber.Like(_request.InvoiceNumber));

                if (_request.CustomerId != Guid.Empty)
                    query = query.Where(i => i.CustomerId == _request.CustomerId);

                if (_request.InvoiceTo != Guid.Empty)
                    query = query.Where(i => i.InvoiceTo == _request.InvoiceTo);

                if (!String.IsNullOrWhiteSpace(_request.PlateNumber))
                    query = query.Where(i => i.PlateNumber.Like(_request.PlateNumber));

                // Requesting the Void status returns void invoices only; any other status returns
                // non-void invoices with that status, and no status returns all non-void invoices.
                if (_request.InvoiceStatus.HasValue)
                {
                    if (_request.InvoiceStatus.Value == Convert.ToInt32(TordeMex.InvoiceStatus.Void))
                        query = query.Where(i => i.IsVoid == true);
                    else
                        query = query.Where(i => i.IsVoid == false && i.InvoiceStatus == _request.InvoiceStatus.Value);
                }
                else
                    query = query.Where(i => i.IsVoid == false);

                // The category filter runs only when the nullable category has a value.
                if (_request.InvoiceCategory.HasValue)
                    query = query.Where(i => i.InvoiceCategory == _request.InvoiceCategory);

                if (_request.VehicleId != Guid.Empty)
                    query = query.Where(i => i.VehicleId == _request.VehicleId);

                // With credit notes excluded, only rows whose InvoiceType equals the Invoice type
                // value remain.
                if (_request.IncludeCreditNote == false)
                    query = query.Where(i => i.InvoiceType == Convert.ToInt32(TordeMex.InvoiceType.Invoice));

                // This void check is applied after the status filter above, so both conditions
                // must hold.
                if (_request.IncludeVoid == false)
                    query = query.Where(i => i.IsVoid == false);

                if (_request.IncludeExported ==false)
                    query = query.Where(i => i.IsExported == false);

                // Cash sales are recognised only by CustomerId matching
                // RepositorySession.CashSalesId; InvoiceTo is not checked.
                if (_request.IncludeCashSales ==false)
                    query = query.Where(i => i.CustomerId != RepositorySession.CashSalesId);

                if (!String.IsNullOrWhiteSpace(_request.CustomerName))
                    query = query.Where(i => i.CustomerName.Like(_request.CustomerName));

                if (!String.IsNullOrWhiteSpace(_request.InvoiceToName))
                    query = query.Where(i => i.InvoiceToName.Like(_request.InvoiceToName));

                // A null WorkOrderId and Guid.Empty both skip this filter, because
                // GetValueOrDefault turns null into Guid.Empty.
                if (_request.WorkOrderId.GetValueOrDefault() != Guid.Empty)
                    query = query.Where(q => q.WorkOrderId == _request.WorkOrderId.Value);

                // The date condition is built from the request against the InvoiceFilterDate type
                // and applied as a dynamic string predicate with its parameter values. It is
                // applied only when the builder yields at least one condition.
                var fil = GetDateQuery(typeof(TordeMex.InvoiceFilterDate), _request);
                if (fil.Any())
                {
                    query = query.Where(fil.Translate(), fil.Values());
                }

                if (paging != null)
                {
                    // The count is taken after all filters but before ordering, Skip and Take, so
                    // TotalRows reports the full filtered total rather than the size of the page.
                    count = query.Count();
                    if(!String.IsNullOrWhiteSpace(paging.OrderBy))
                        query = query.OrderBy(String.Format("{0} {1}", paging.OrderBy, paging.Descending ? "desc" : "asc"));
                    // Skip comes before Take, so Skip 20 with Take 10 returns the 21st through
                    // 30th rows.
                    query = query.Skip(paging.Skip).Take(paging.Take);
                }

                return new QueryResult<InvoiceSummary>()
                {
                    Records = query,
                    TotalRows = count
                };
            }
        }


        /// <summary>
        /// InvoiceDueSummaryQuery
        /// </summary>
        private class InvoiceDueSummaryQuery : QueryCommand<InvoiceDueSummary>
        {
            /// <summary>
            /// FindInvoiceDueRequest
            /// </summary>
            private FindInvoiceDueRequest _request;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="request">FindInvoiceDueRequest</param>
            public InvoiceDueSummaryQuery(FindInvoiceDueRequest request) : base(null) { _request = request; }

            /// <summary>
            /// Find all Invoice due summary
            /// </summary>
            /// <returns>IQueryable of InvoiceDueSummary</returns>
            protected override IQueryable<InvoiceDueSummary> Find()
            {
                // Void invoices are removed before projection, and only an inner join on
                // CustomerId is used, so InvoiceTo is not checked against customers. AmountDue is
                // Subtotal plus TaxTotal, while InvoiceAmount is Subtotal alone; for example, 100
                // and 15 give 115 and 100.
                return (
                    (from inv in QualetecSystem.Invoices
                         join c in QualetecSystem.Customers on inv.CustomerId equals c.Id
                         where inv.IsVoid == false
                         select new {inv, c}).Select(a=>
                             new InvoiceDueSummary
                             {
                                 Id = a.inv.Id,
                                 CustomerId = a.inv.CustomerId,
                                 InvoiceTo = a.inv.InvoiceTo,
                                 AmountDue = a.inv.Subtotal + a.inv.TaxTotal,
                                 DueDate = a.inv.DueDate,
                                 InvoiceAmount = a.inv.Subtotal,
                                 InvoiceNumber = a.inv.InvoiceNumber,
                                 PaidAmount = a.inv.PaidAmount,
                                 InvoiceStatus = a.inv.StatusId,
                                 InvoiceType = a.inv.InvoiceType
                             })).AsQueryable();
            }

            /// <summary>
            /// Find Invoice due summaries based on the request
            /// </summary>
            /// <param name="system">QualetecSystem</param>
            /// <returns>QueryResult of InvoiceDueSummary</returns>
            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;
                var query = Find();
                
                // Only invoices whose status is Closed or Posted count as due; every other status
                // is dropped before any request filter runs.
                query = query.Where(i => new int[]
                {
                    (int)TordeMex.Status.Closed,
                    (int)TordeMex.Status.Posted
                }.Contains(i.InvoiceStatus));

                if (_request.CustomerId != Guid.Empty)
                    query = query.Where(i => i.CustomerId == _request.CustomerId);

                if (_request.InvoiceTo != Guid.Empty)
                    query = query.Where(i => i.InvoiceTo == _request.InvoiceTo);

                // As in the summary query, excluding credit notes keeps only the Invoice type.
                if(_request.IncludeCreditNote == false)
                    query = query.Where(i => i.InvoiceType == Convert.ToInt32(TordeMex.InvoiceType.Invoice));


                // Only one date rule applies, in this order: a From/To range when both bounds are
                // set, otherwise OverDue, otherwise CurrentDue. The range includes DueFrom but
                // excludes DueTo, so an invoice due exactly on DueTo is left out.
                if (_request.DueFrom.HasValue && _request.DueTo.HasValue)
                {
                    query = query.Where(i => i.DueDate >= _request.DueFrom.Value && i.DueDate < _request.DueTo.Value);
                }
                else if (_request.OverDue.HasValue)
                {
                    // OverDue keeps invoices due strictly before the given value.
                    query = query.Where(i => i.DueDate < _request.OverDue.Value);
                }
                else if (_request.CurrentDue.HasValue)
                {
                    // CurrentDue keeps invoices due on or after the given value, the complement of
                    // the OverDue rule for the same value.
                    query = query.Where(i => i.DueDate >= _request.CurrentDue.Value);
                }

                // No paging or count is applied here, so TotalRows keeps its default and Records
                // holds every matching row.
                return new QueryResult<InvoiceDueSummary>()
                {
                    Records = query
                };
            }
        }
    }
}
