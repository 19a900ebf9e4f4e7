/*
 * Repository for IPayment records over a prevalence engine, where insert and update map to payment
 * commands and delete is refused. Lookups run as query objects through ExecuteQuery. They cover a
 * payment by id, a summary handled by ReceivePaymentQueryCommand, and invoice payments built by
 * joining the system's InvoicePayments links to Payments. The invoice query drops voided payments
 * before applying its optional payment-id and invoice-id filters.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class ReceivablePaymentRepository : PrevalenceRepository<IPayment>, IReceivablePaymentRepository
    {
        public ReceivablePaymentRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(IPayment obj)
        {
            return new AddPaymentCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IPayment obj)
        {
            return new UpdatePaymentCommand(obj);
        }

        /// <summary>
        /// Payments cannot be removed through this repository, so any delete request throws
        /// NotSupportedException.
        /// </summary>
        protected override ICommand CreateDeleteCommand(IPayment obj)
        {
            throw new NotSupportedException();
        }

        public override IQueryable<IPayment> Find()
        {
            return QualetecContext.Payments.AsQueryable();
        }

        protected override string GetKey()
        {
            return "ReceivePayment";
        }

        #region Find Received Payment
        /// <summary>
        /// The base gets null because Execute is overridden, and the only filter is the request's
        /// PaymentId.
        /// </summary>
        private class FindReceivedPaymentQuery : QueryCommand<IPayment>
        {
            private FindPaymentRequest request;
            public FindReceivedPaymentQuery(FindPaymentRequest request) : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<IPayment> Find()
            {
                return QualetecSystem.Payments.AsQueryable();
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                var queryable = Find();

                // An empty PaymentId disables the filter, so all payments are returned.
                if (request.PaymentId != Guid.Empty)
                {
                    queryable = queryable.Where(q => q.Id == request.PaymentId);
                }

                return new QueryResult<IPayment> { Records = queryable };
            }
        }
        public QueryResult<IPayment> FindReceivedPayment(FindPaymentRequest request)
        {
            return this.ExecuteQuery(new FindReceivedPaymentQuery(request));
        }
        #endregion

        #region Find Received Payment Summary
        public QueryResult<PaymentSummary> FindReceivedPaymentSummary(FindPaymentSummaryRequest request)
        {
            return ExecuteQuery<PaymentSummary>(new ReceivePaymentQueryCommand(request));
        }
        #endregion

        #region Find Received Invoice Payment
        /// <summary>
        /// Builds InvoicePayment rows from a join instead of reading a stored set. Neither a
        /// dynamic Query nor paging is applied.
        /// </summary>
        private class FindReceivedInvoicePaymentQuery : QueryCommand<InvoicePayment>
        {
            private FindReceivedInvoicePaymentRequest request;
            public FindReceivedInvoicePaymentQuery(FindReceivedInvoicePaymentRequest request)
                : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<InvoicePayment> Find()
            {
                // This is an inner join: each link with a matching payment yields one row holding
                // the payment's fields plus the link's InvoiceId, and links without a payment are
                // dropped. A payment linked to two invoices yields two rows with the same Id and
                // the full Amount.
                var query = from inv in QualetecSystem.InvoicePayments
                            join p in QualetecSystem.Payments
                                on inv.PaymentId equals p.Id
                            select new InvoicePayment
                            {
                                Amount = p.Amount,
                                CreatedBy = p.CreatedBy,
                                CreatedDate = p.CreatedDate,
                                EntityId = p.EntityId,
                                Id = p.Id,
                                InvoiceId = inv.InvoiceId,
                                IsVoid = p.IsVoid,
                                Memo = p.Memo,
                                PaymentDate = p.PaymentDate,
                                PaymentMethodId = p.PaymentMethodId,
                                PaymentNumber = p.PaymentNumber,
                                PaymentStatus = p.PaymentStatus,
                                PaymentType = p.PaymentType,
                                Reference = p.Reference,
                                UpdatedBy = p.UpdatedBy,
                                UpdatedDate = p.UpdatedDate,
                            };
                // AsQueryable wraps the in-memory join, so Execute can keep chaining Where clauses
                // onto it.
                return query.AsQueryable();
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                var queryable = Find();
                // Voided payments are always excluded, before the optional filters run.
                queryable = queryable.Where(q => q.IsVoid == false);
                if (request.PaymentId != Guid.Empty)
                {
                    queryable = queryable.Where(q => q.Id == request.PaymentId);
                }
                // Both filters are optional and combine with AND. A null or empty InvoiceIds list
                // leaves every invoice in.
                if (request.InvoiceIds != null && request.InvoiceIds.Any())
                {
                    queryable = queryable.Where(q => request.InvoiceIds.Contains(q.InvoiceId));
                }
                return new QueryResult<InvoicePayment> { Records = queryable };
            }
        }

        public QueryResult<InvoicePayment> FindReceivedInvoicePayment(FindReceivedInvoicePaymentRequest request)
        {
            return ExecuteQuery(new FindReceivedInvoicePaymentQuery(request));
        }
        #endregion
    }
}
