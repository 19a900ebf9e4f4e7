/*
 * Stores supplier invoices and answers three read queries over an in-memory prevalence system.
 * Writes go through the base repository, which receives the add, update and delete commands built
 * here. Each public query method wraps its request in a private query command and passes it to
 * ExecuteQuery. The command's Execute takes the system object, stores it in QualetecSystem, and
 * only then calls Find, because Find reads that field. Results are returned as deferred IQueryable
 * records; only the summary query sets TotalRows, and only when paging is requested.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class SupplierInvoiceRepository : PrevalenceRepository<ISupplierInvoice>, ISupplierInvoiceRepository
    {

        public SupplierInvoiceRepository(PrevalenceEngine context) : base(context)
        {
        }

        /// <summary>
        /// Returns raw invoices filtered by id, id list or work order, with no paging.
        /// </summary>
        public QueryResult<ISupplierInvoice> FindSupplierInvoice(FindSupplierInvoiceRequest request)
        {
            return ExecuteQuery<ISupplierInvoice>(new FindSupplierInvoiceQuery(request));
        }

        /// <summary>
        /// Returns one flattened row per invoice, with supplier name and status name, filtered and
        /// optionally paged.
        /// </summary>
        public QueryResult<SupplierInvoiceSummary> FindSupplierInvoiceSummary(FindSupplierInvoiceSummaryRequest request)
        {
            return ExecuteQuery<SupplierInvoiceSummary>(new QuerySummary(request));
        }

        /// <summary>
        /// Returns non-void invoices in selected statuses as amount-due rows, optionally narrowed
        /// by supplier and due date.
        /// </summary>
        public QueryResult<SupplierInvoiceDueSummary> FindSupplierInvoiceDueSummary(FindSupplierInvoiceDueRequest request)
        {
            return ExecuteQuery<SupplierInvoiceDueSummary>(new SupplierInvoiceDueSummaryQuery(request));
        }



        /// <summary>
        /// Reads the repository's QualetecContext, while the nested query commands read the system
        /// object passed to Execute.
        /// </summary>
        public override IQueryable<ISupplierInvoice> Find()
        {
            return QualetecContext.SupplierInvoices.AsQueryable();
        }


        protected override ICommand CreateInsertCommand(ISupplierInvoice obj)
        {
            return new AddSupplierInvoiceCommand(obj);
        }
        protected override ICommand CreateUpdateCommand(ISupplierInvoice obj)
        {
            return new UpdateSupplierInvoiceCommand(obj);
        }
        protected override ICommand CreateDeleteCommand(ISupplierInvoice obj)
        {
            return new DeleteSupplierInvoiceCommand(obj);
        }
        protected override string GetKey()
        {
            return "SupplierInvoice";
        }
        /// <summary>
        /// Every filter that is set is combined with the others by AND. An empty request, with an
        /// empty id, no ids and no work order, returns every invoice.
        /// </summary>
        private class FindSupplierInvoiceQuery : QueryCommand<ISupplierInvoice>
        {
            private FindSupplierInvoiceRequest request;
            public FindSupplierInvoiceQuery(FindSupplierInvoiceRequest request)
                        : base(null)
            {
                this.request = request;
            }
            protected override IQueryable<ISupplierInvoice> Find()
            {
                return QualetecSystem.SupplierInvoices.AsQueryable();
            }
            public override object Execute(object system)
            {
                // Find reads this field, so it must be assigned first. If the argument is not a
                // DorlaBexSystem, the cast yields null.
                QualetecSystem = system as DorlaBexSystem;
                var query = Find();
                // Guid.Empty means "no single-id filter", so an empty id never matches nothing.
                if (request.SupplierInvoiceId != Guid.Empty)
                {
                    query = query.Where(q => q.Id == request.SupplierInvoiceId);
                }
                // An empty list is treated like null and adds no filter, rather than matching
                // nothing.
                if (request.SupplierInvoiceIds != null && request.SupplierInvoiceIds.Any())
                {
                    query = query.Where(q => request.SupplierInvoiceIds.Contains(q.Id));
                }
                if (request.WorkOrderId != null && request.WorkOrderId != Guid.Empty)
                {
                    query = query.Where(q => q.WorkOrderId == request.WorkOrderId);
                }
                return new QueryResult<ISupplierInvoice>()
                {
                    Records = query
                };

            }
        }
        private class QuerySummary : QueryCommand<SupplierInvoiceSummary>
        {
            private FindSupplierInvoiceSummaryRequest request;
            public QuerySummary(FindSupplierInvoiceSummaryRequest request)
                        : base(null)
            {
                this.request = request;
            }

            /// <summary>
            /// Left-joins invoices to suppliers and then to payments. An invoice with two payments
            /// yields two rows, and one with none yields one row with PaymentId Guid.Empty. A
            /// missing supplier gives Supplier "" and SupplierId Guid.Empty, because SupplierId
            /// comes from the supplier row, not the invoice. Enum.GetName gives a null Status for
            /// an id with no enum member. TotalDue is Subtotal plus TaxTotal, so 100 and 8 give
            /// 108.
            /// </summary>
            protected override IQueryable<SupplierInvoiceSummary> Find()
            {
                return QualetecSystem.SupplierInvoices.GroupJoin(QualetecSystem.Suppliers,
                    inv => inv.SupplierId,
                    sup => sup.Id,
                    (inv, SI) => new { inv, SI }).SelectMany(a => a.SI.DefaultIfEmpty(), (a, si) => new { a, si }).GroupJoin(QualetecSystem.InvoicePayments,
                    ai => ai.a.inv.Id,
                    ip => ip.InvoiceId,
                    (ai, IP) => new { ai, IP }).SelectMany(a => a.IP.DefaultIfEmpty(), (a, ip) => new SupplierInvoiceSummary()
                    {
                        Id = a.ai.a.inv.Id,
                        OrderNumber = a.ai.a.inv.OrderNumber,
                        Status = Enum.GetName(typeof(TordeMex.SupplierInvoiceStatus), a.ai.a.inv.StatusId),
                        StatusId = a.ai.a.inv.StatusId,
                        Subtotal = a.ai.a.inv.Subtotal,
                        TotalDue = a.ai.a.inv.Subtotal + a.ai.a.inv.TaxTotal,
                        Supplier = a.ai.si == null ? "" : a.ai.si.CompanyName,
                        SupplierId = a.ai.si == null ? Guid.Empty : a.ai.si.Id,
                        SupplierInvoiceDate = a.ai.a.inv.SupplierInvoiceDate,
                        SupplierInvoiceDueDate = a.ai.a.inv.SupplierInvoiceDueDate,
                        SupplierInvoiceNumber = a.ai.a.inv.SupplierInvoiceNumber,
                        InvoiceType = a.ai.a.inv.InvoiceType,
                        IsVoid = a.ai.a.inv.IsVoid,
                        ExportedDate = a.ai.a.inv.ExportedDate,
                        WorkOrderId = a.ai.a.inv.WorkOrderId,
                        CreatedBy = a.ai.a.inv.CreatedBy,
                        CreatedDate = a.ai.a.inv.CreatedDate,
                        UpdatedBy = a.ai.a.inv.UpdatedBy,
                        UpdatedDate = a.ai.a.inv.UpdatedDate,
                        PaymentId = ip == null ? Guid.Empty : ip.PaymentId
                    }).AsQueryable();
            }
            public override object Execute(object system)
            {
                // Find depends on this field, so it must be set before the query is built.
                QualetecSystem = system as DorlaBexSystem;
                var paging = request.Paging;
                int totalrows = 0;
                var query = Find();
                if (request.InvoiceIds != null && request.InvoiceIds.Any())
                {
                    query = query.Where(q => request.InvoiceIds.Contains(q.Id));
                }

                if (!string.IsNullOrWhiteSpace(request.InvoiceNumber))
                {
                    query = query.Where(q => q.SupplierInvoiceNumber.Like(request.InvoiceNumber));
                } 
                if (request.SupplierId != Guid.Empty)
                {
                    query = query.Where(q => q.SupplierId == request.SupplierId );
                }

                // StatusId 3 selects void invoices whatever their stored status. Any other value
                // selects non-void invoices with that status. Null selects all non-void invoices.
                if (request.StatusId != null )
                {
                    if(request.StatusId.Value == 3)
                       query = query.Where(q => q.IsVoid == true );
                    else
                    query = query.Where(q => q.IsVoid == false &&  q.StatusId == request.StatusId.Value );
                }
                else
                    query = query.Where(q => q.IsVoid == false);

                // This runs before the de-duplication below, so an invoice is kept if any of its
                // payment rows matches. The row that survives grouping is then one of those
                // matching rows.
                if (request.PaymentIds != null && request.PaymentIds.Any())
                {
                    query = query.Where(q => request.PaymentIds.Contains(q.PaymentId));
                } 
                // the payment join gives a bill a row per payment: list it once
                query = query.GroupBy(q => q.Id).Select(g => g.First());

                // Exported invoices are dropped unless the request asks to include them.
                if(!request.IncludeExported)
                {
                    
                    query = query.Where(q => q.IsExported == false);
                } 

                if (request.WorkOrderId != null && request.WorkOrderId != Guid.Empty)
                {
                    query = query.Where(q => q.WorkOrderId == request.WorkOrderId);
                }

                // Date filters built from the request for the BillFilterDate choices are applied
                // as a Dynamic LINQ predicate string with its parameter values.
                var dateQuery =  GetDateQuery(typeof(TordeMex.BillFilterDate), request);
                if (dateQuery != null && dateQuery.Any())
                {
                    query = query.Where(dateQuery.Translate(), dateQuery.Values());

                }

                // The count is taken after every filter but before Skip and Take, so it is the
                // full match count. For example, 45 matches with Skip 20 and Take 10 return rows
                // 21 to 30 with TotalRows 45. Without paging, TotalRows stays 0 and all rows come
                // back in no set order.
                if (paging != null)
                {
                    totalrows = query.Count();
                    if (!string.IsNullOrWhiteSpace(paging.OrderBy))
                    {
                        // Builds a Dynamic LINQ ordering string such as "SupplierInvoiceDate
                        // desc"; the property name comes straight from the request.
                        query = query.OrderBy(string.Format("{0} {1}", paging.OrderBy, paging.Descending ? "desc" : "asc"));
                    }
                    query = query.Skip(paging.Skip).Take(paging.Take);
                }

                return new QueryResult<SupplierInvoiceSummary>()
                {
                    Records = query,
                    TotalRows = totalrows
                };
            }
        }

        /// <summary>
        /// Lists open amounts per invoice for due reports, without paging or a row count.
        /// </summary>
        private class SupplierInvoiceDueSummaryQuery : QueryCommand<SupplierInvoiceDueSummary>
        {
            FindSupplierInvoiceDueRequest _request;
            public SupplierInvoiceDueSummaryQuery(FindSupplierInvoiceDueRequest request)
                : base(null)
            {
                _request = request;
            }

            /// <summary>
            /// The supplier join excludes no invoice and none of its values are used; SupplierId is
            /// taken from the invoice itself. Void invoices are removed here, before Execute adds
            /// its filters. AmountDue is Subtotal plus TaxTotal, while InvoiceAmount is Subtotal
            /// alone.
            /// </summary>
            protected override IQueryable<SupplierInvoiceDueSummary> Find()
            {
                return QualetecSystem.SupplierInvoices.GroupJoin(QualetecSystem.Suppliers,
                  inv => inv.SupplierId,
                  c => c.Id,
                  (inv, CI) => new { inv, CI }).SelectMany(a => a.CI.DefaultIfEmpty(), (a, ci) => new { a, ci }).Where(a => a.a.inv.IsVoid == false).Select(a => new SupplierInvoiceDueSummary
                    {
                        Id = a.a.inv.Id,
                        SupplierId = a.a.inv.SupplierId,
                        AmountDue = a.a.inv.Subtotal + a.a.inv.TaxTotal,
                        InvoiceDate = a.a.inv.SupplierInvoiceDate,
                        DueDate = a.a.inv.SupplierInvoiceDueDate,
                        InvoiceAmount = a.a.inv.Subtotal,
                        PaidAmount = a.a.inv.PaidAmount,
                        InvoiceNumber = a.a.inv.SupplierInvoiceNumber,
                        InvoiceStatus = a.a.inv.StatusId
                    }).AsQueryable();
            }
            public override object Execute(object system)
            {
                // Must run before Find, which reads QualetecSystem.
                QualetecSystem = system as DorlaBexSystem;
                var query = Find();

                // Only invoices whose status id is 1 or 4 are kept.
                query = query.Where(i =>   new int[] { 1, 4 }.Contains(i.InvoiceStatus));                    
                if (_request.SupplierId != Guid.Empty)
                    query = query.Where(i => i.SupplierId == _request.SupplierId);

                // Only one due-date filter applies, chosen in this order. When both DueFrom and
                // DueTo are set, the range is half-open: a due date equal to DueTo is excluded.
                // Otherwise OverDue keeps dates strictly before it. Otherwise CurrentDue keeps
                // dates on or after it. With none set, no date filter is added.
                if (_request.DueFrom != null && _request.DueTo != null)
                    query = query.Where(i => i.DueDate >= _request.DueFrom.Value && i.DueDate < _request.DueTo.Value);
                else if (_request.OverDue != null)
                    query = query.Where(i => i.DueDate < _request.OverDue.Value );
                else if (_request.CurrentDue != null)
                    query = query.Where(i => i.DueDate >= _request.CurrentDue.Value );               
                
                
                // TotalRows is left at its default and the rows are unordered.
                return new QueryResult<SupplierInvoiceDueSummary>()
                {
                    Records = query 
                };

            }
        }
    }
}
