/*
 * Serves supplier invoice and payment requests. Read methods pass the request to a repository and
 * wrap its records in a success response. Write methods validate the session, open a UnitOfWork,
 * register new or changed records, and commit once at the end. Steps that span several records
 * share one UnitOfWork, and a later step reads what an earlier one registered through
 * GetItems(TransactionType.New), so the order of calls matters. Invoice and payment numbers come
 * from the repository's NextNumber when the caller leaves them blank or sends "<<Generated>>".
 * Paying an invoice adds to its paid total and sets it to partly paid or paid by comparing that
 * total with subtotal plus tax.
 */
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using ValroRen;
using System;
using System.Linq;
using TordeMex;
using InvoiceTypes = TordeMex.InvoiceType;

namespace Qualetec.DorlaBex.Business
{
    public class SupplierInvoiceBusiness : ISupplierInvoiceBusiness
    {
        /// <summary>
        /// Explicit interface implementation, so it can only be called through
        /// ISupplierInvoiceBusiness; Success is set to true without any check, and any exception
        /// from the repository goes straight to the caller.
        /// </summary>
        FindSupplierInvoiceResponse ISupplierInvoiceBusiness.FindSupplierInvoice(FindSupplierInvoiceRequest request)
        {
            var result = Repositories.SupplierInvoiceRepository.FindSupplierInvoice(request);

            // Each repository record is mapped into a SupplierInvoice; unlike the summary search,
            // no TotalRows is returned here.
            return new FindSupplierInvoiceResponse { Success = true, SupplierInvoices = Helper.Convert<ISupplierInvoice, SupplierInvoice>(result.Records).ToArray() };
        }

        FindSupplierInvoiceSummaryResponse ISupplierInvoiceBusiness.FindSupplierInvoiceSummary(FindSupplierInvoiceSummaryRequest request)
        {
            var result = Repositories.SupplierInvoiceRepository.FindSupplierInvoiceSummary(request);

            // Summary records are returned as the repository gives them, with TotalRows copied
            // from its row count.
            return new FindSupplierInvoiceSummaryResponse { Success = true, SupplierInvoices = result.Records.ToArray(), TotalRows = result.TotalRows };
        }

        FindSupplierInvoiceDueResponse ISupplierInvoiceBusiness.FindSupplierInvoiceDueSummary(FindSupplierInvoiceDueRequest request)
        {
            var result = Repositories.SupplierInvoiceRepository.FindSupplierInvoiceDueSummary(request);

            return new FindSupplierInvoiceDueResponse { Success = true, SupplierInvoicesDue = result.Records.ToArray() };
        }

        FindPaymentSummaryResponse ISupplierInvoiceBusiness.FindPaymentSummary(FindPaymentSummaryRequest request)
        {
            // Reads paid payments from the payment repository; Convert maps each PaymentSummary
            // onto a new PaymentSummary.
            var result = Repositories.PayPaymentRepository.FindPaidPaymentSummary(request);
            var response = new FindPaymentSummaryResponse { Success = true };

            response.Payments = Helper.Convert<PaymentSummary, PaymentSummary>(result.Records).ToArray();
            response.TotalRows = result.TotalRows;

            return response;
        }

        /// <summary>
        /// Public rather than an explicit interface member, so it can also be called directly on
        /// the class.
        /// </summary>
        public FindPaymentResponse FindPayment(FindPaymentRequest request)
        {
            var result = Repositories.PayPaymentRepository.FindPaidPayment(request);
            var response = new FindPaymentResponse { Success = true };

            response.Payments = Helper.Convert<IPayment, Payment>(result.Records).ToArray();

            return response;
        }

        FindSupplierInvoicePaymentResponse ISupplierInvoiceBusiness.FindSupplierInvoicePayment(FindSupplierInvoicePaymentRequest request)
        {
            // Rows come from the invoice-payment repository, and its records go back unchanged as
            // SupplierInvoicesDue.
            var result = Repositories.SupplierInvoicePayment.FindSupplierInvoicePaymentSummary(request);
            var response = new FindSupplierInvoicePaymentResponse { Success = true };

            response.SupplierInvoicesDue = result.Records.ToArray();

            return response;
        }

        AddSupplierInvoiceResponse ISupplierInvoiceBusiness.AddSupplierInvoice(AddSupplierInvoiceRequest request)
        {
            IApplicationSession applicationSession;
            // The session returned here is what the UnitOfWork below is built on.
            SessionHelper.ValidateSession(request, out applicationSession);

            using (var uow = new UnitOfWork(applicationSession))
            {
                // The invoice is registered first and the purchase order is marked billed in the
                // same UnitOfWork, so nothing is committed until both steps have registered their
                // changes.
                this.AddSupplierInvoice(request, uow);
                UpdatePurchaseOrder(request.SupplierInvoice, uow);
                uow.Commit();

                return new AddSupplierInvoiceResponse { Success = true };
            }
        }

        CreateCreditNoteResponse ISupplierInvoiceBusiness.CreateCreditNote(CreateCreditNoteRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);

            using (var uow = new UnitOfWork(applicationSession))
            {
                this.ProcessCreateCreditNote(request, uow);
                // The first new item that is an ISupplierInvoice is the credit note, because its
                // line items are registered after it and are skipped by the type test. If the
                // source invoice was not found or is itself a credit note, nothing is registered,
                // so the lookup is null and the exception stops the commit.
                var creditNote = uow.GetItems(TransactionType.New).FirstOrDefault(q => typeof(ISupplierInvoice).IsAssignableFrom(q.GetType())) as ISupplierInvoice;
                if (creditNote == null)
                    throw new Service.Common.Exceptions.RecordNotFoundException("Supplier invoice not found");

                uow.Commit();

                return new CreateCreditNoteResponse { Success = true, CreditNoteId = creditNote.Id };
            }
        }

        /// <summary>
        /// Public overload that takes a caller's UnitOfWork, so other business classes can add an
        /// invoice inside their own transaction; it only registers the invoice and does not commit.
        /// </summary>
        public void AddSupplierInvoice(AddSupplierInvoiceRequest request, IUnitOfWork uow)
        {
            var repository = Repositories.SupplierInvoiceRepository;

            ValidationHelper.EnsureFieldValid(request.SupplierInvoice);
            var supplierInvoice = this.CreateNewSupplierInvoice(request.SupplierInvoice);

            uow.RegisterNew(supplierInvoice, repository);
        }

        private void ProcessCreateCreditNote(CreateCreditNoteRequest request, UnitOfWork uow)
        {
            var repository = Repositories.SupplierInvoiceRepository;
            // Find() is filtered in memory by id, and invoices that are already credit notes are
            // excluded, so a credit note cannot be raised against another credit note.
            var supplierInvoice = Repositories.SupplierInvoiceRepository.Find().FirstOrDefault(i => i.Id.Equals(request.InvoiceId) && i.InvoiceType != (int)InvoiceTypes.CreditNote);

            if (supplierInvoice != null)
            {
                var creditNote = this.CreateNewCreditNote(supplierInvoice);
                // Open replaces whatever status was copied from the source invoice.
                creditNote.StatusId = (int)SupplierInvoiceStatus.Open;

                uow.RegisterNew(creditNote, repository);

                // Line items are copied from the source invoice onto the credit note, then the
                // header totals are recalculated from those items, all within the same UnitOfWork.
                ILineItemBusiness lineItemBusiness = ObjectFactory.Resolve<LineItemBusiness>();
                var creditNoteLineItems = lineItemBusiness.CreateCreditNoteLineItems(supplierInvoice.Id, creditNote, uow);
                lineItemBusiness.CalculateSupplierInvoiceHeader(creditNote, creditNoteLineItems, uow);
            }
        }

        UpdateSupplierInvoiceResponse ISupplierInvoiceBusiness.UpdateSupplierInvoice(UpdateSupplierInvoiceRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);

            using (var uow = new UnitOfWork(applicationSession))
            {
                this.UpdateSupplierInvoice(request, uow);
                uow.Commit();

                return new UpdateSupplierInvoiceResponse { Success = true };
            }
        }

        /// <summary>
        /// The domain object is built entirely from the request DTO, without reading the stored
        /// record, so the values saved are exactly what the DTO carries.
        /// </summary>
        public void UpdateSupplierInvoice(UpdateSupplierInvoiceRequest request, IUnitOfWork uow)
        {
            var repository = Repositories.SupplierInvoiceRepository;

            ValidationHelper.EnsureFieldValid(request.SupplierInvoice);
            var supplierInvoice = this.GetSupplierInvoiceToUpdate(request.SupplierInvoice);

            uow.RegisterChanged(supplierInvoice, repository);
        }

        VoidSupplierInvoiceResponse ISupplierInvoiceBusiness.VoidSupplierInvoice(VoidSupplierInvoiceRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);

            using (var uow = new UnitOfWork(applicationSession))
            {
                this.VoidSupplierInvoice(request, uow);
                uow.Commit();
                return new VoidSupplierInvoiceResponse { Success = true };
            }
        }

        PaySupplierInvoiceResponse ISupplierInvoiceBusiness.PaySupplierInvoice(PaySupplierInvoiceRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);

            using (var uow = new UnitOfWork(applicationSession))
            {
                var validator = new SupplierPaymentValidator();
                // The payment and the list of invoices are validated together before anything is
                // registered.
                validator.Validate(Tuple.Create(request.Payment, request.SupplierInvoices));

                this.PaySupplierInvoice(request, uow);

                // Takes the first new item as the payment, which holds only because
                // PaySupplierInvoice is the first and only registration made in this UnitOfWork so
                // far.
                var payment = uow.GetItems(TransactionType.New).FirstOrDefault() as IPayment;
                this.CreateSupplierInvoicePayment(request, payment, uow);

                uow.Commit();

                return new PaySupplierInvoiceResponse { Success = true };
            }
        }

        IssuePaymentResponse ISupplierInvoiceBusiness.IssuePayment(IssuePaymentRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);

            using (var uow = new UnitOfWork(applicationSession))
            {
                this.ProcessIssuePayment(request, uow);

                // As in PaySupplierInvoice, this relies on ProcessIssuePayment having made the
                // first registration in this UnitOfWork.
                var payment = uow.GetItems(TransactionType.New).FirstOrDefault() as IPayment;
                this.ProcessCreditInvoicePayment(request, payment, uow);

                uow.Commit();
                return new IssuePaymentResponse { Success = true };
            }
        }

        public void VoidSupplierInvoice(VoidSupplierInvoiceRequest request, IUnitOfWork uow)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (uow == null)
            {
                throw new ArgumentNullException("uow");
            }
            // An empty id is rejected with the same exception type as a null argument.
            if (request.SupplierInvoiceId == Guid.Empty)
            {
                throw new ArgumentNullException("SupplierInvoiceId");
            }

            ISupplierInvoice supplierInvoice = new Domain.DomainObjects.SupplierInvoice();
            // The stored invoice is copied onto a new domain object, and only IsVoid is changed,
            // so every other field is saved as it was loaded.
            Helper.Convert(GetSupplierInvoice(request.SupplierInvoiceId), supplierInvoice);
            supplierInvoice.IsVoid = true;

            uow.RegisterChanged(supplierInvoice, Repositories.SupplierInvoiceRepository);
        }

        public void PaySupplierInvoice(PaySupplierInvoiceRequest request, IUnitOfWork uow)
        {
            var repository = Repositories.PayPaymentRepository;

            // Field validation runs before the payment is built, so an invalid DTO registers
            // nothing.
            ValidationHelper.EnsureFieldValid(request.Payment);

            var payment = CreateNewPayment(request.Payment);

            uow.RegisterNew(payment, repository);
        }

        UpdatePaymentResponse ISupplierInvoiceBusiness.UpdatePayment(UpdatePaymentRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);

            using (var uow = new UnitOfWork(applicationSession))
            {
                // The payment is registered as changed and committed in one step.
                this.UpdatePayment(request, uow);
                uow.Commit();

                return new UpdatePaymentResponse { Success = true };
            }
        }

        private ISupplierInvoice CreateNewSupplierInvoice(SupplierInvoice source)
        {
            var supplierInvoice = new Domain.DomainObjects.SupplierInvoice();
            source.Convert(supplierInvoice);

            // A blank number or the "<<Generated>>" placeholder is replaced from the repository's
            // sequence, and any other value is kept as sent. For example, "<<Generated>>" takes
            // the next number, while "INV-7" stays unchanged.
            if (string.IsNullOrWhiteSpace(supplierInvoice.SupplierInvoiceNumber) || supplierInvoice.SupplierInvoiceNumber.Equals("<<Generated>>"))
            {
                supplierInvoice.SupplierInvoiceNumber = ((IUnitOfWorkRepository)Repositories.SupplierInvoiceRepository).NextNumber();
            }

            return supplierInvoice;
        }

        private ISupplierInvoice CreateNewCreditNote(ISupplierInvoice invoice)
        {
            // The credit note starts as a copy of the source invoice, so supplier, amounts and
            // other header fields carry over.
            var creditNote = SupplierInvoice.CreateNew();

            invoice.Convert(creditNote);

            // A new Id keeps the credit note from overwriting the source invoice when it is
            // registered as new.
            creditNote.Id = Guid.NewGuid();
            creditNote.InvoiceType = (int)InvoiceTypes.CreditNote;
            // Clearing the number makes CreateNewSupplierInvoice draw a fresh one. The memo keeps
            // the old number, for example "Credit note; Bill No. 1001".
            creditNote.SupplierInvoiceNumber = null;
            creditNote.Memo = string.Format("Credit note; Bill No. {0}", invoice.SupplierInvoiceNumber);

            // The copy is converted once more into a domain object by CreateNewSupplierInvoice,
            // which also assigns the number.
            return CreateNewSupplierInvoice(creditNote);
        }

        private void ProcessIssuePayment(IssuePaymentRequest request, UnitOfWork uow)
        {
            var repository = Repositories.PayPaymentRepository;

            ValidationHelper.EnsureFieldValid(request.Payment);

            var payment = CreateNewIssuePayment(request.Payment);

            uow.RegisterNew(payment, repository);
        }

        /// <summary>
        /// Unlike CreateNewPayment, this does not set PaymentType, so the payment keeps whatever
        /// type the source DTO carries.
        /// </summary>
        private IPayment CreateNewIssuePayment(Payment source)
        {
            var payment = new Domain.DomainObjects.Payment();

            source.Convert(payment);

            if (string.IsNullOrWhiteSpace(payment.PaymentNumber) || payment.PaymentNumber.Equals("<<Generated>>"))
            {
                payment.PaymentNumber = ((IUnitOfWorkRepository)Repositories.PayPaymentRepository).NextNumber();
            }

            return payment;
        }

        private ISupplierInvoice GetSupplierInvoiceToUpdate(SupplierInvoice source)
        {
            ISupplierInvoice supplierInvoice = new Domain.DomainObjects.SupplierInvoice();
            source.Convert(supplierInvoice);

            return supplierInvoice;
        }

        private ISupplierInvoice GetSupplierInvoice(Guid supplierInvoiceId)
        {
            // The repository is searched by this one id, and the result is null when no record
            // matches.
            var result = Repositories.SupplierInvoiceRepository.FindSupplierInvoice(new FindSupplierInvoiceRequest { SupplierInvoiceId = supplierInvoiceId });

            return result.Records.FirstOrDefault();
        }

        private void UpdatePurchaseOrder(SupplierInvoice supplierInvoice, IUnitOfWork uow)
        {
            // The purchase order is updated only when the invoice names an order number; if no
            // order is found under that number, the step is skipped without error.
            if (!string.IsNullOrWhiteSpace(supplierInvoice.OrderNumber))
            {
                var purchaseOrderResult = Repositories.PurchaseOrderRepository.FindPurchaseOrder(new FindPurchaseOrderRequest { OrderNumber = supplierInvoice.OrderNumber });
                var purchaserOrder = purchaseOrderResult.Records.FirstOrDefault();

                if (purchaserOrder != null)
                {
                    var purchaserOrderDTO = new PurchaseOrder();
                    purchaserOrder.Convert(purchaserOrderDTO);

                    // The order is marked Billed and saved through PurchaseOrderBusiness, sharing
                    // this UnitOfWork so it is committed together with the invoice.
                    purchaserOrderDTO.StatusId = (int)PurchaseOrderStatus.Billed;

                    IPurchaseOrderBusiness businessService = ObjectFactory.Resolve<PurchaseOrderBusiness>();
                    businessService.UpdatePurchaseOrder(new UpdatePurchaseOrderRequest { PurchaseOrder = purchaserOrderDTO }, uow);
                }
            }
        }

        private IPayment CreateNewPayment(Qualetec.DorlaBex.Service.Common.DTO.Payment source)
        {
            var payment = new Domain.DomainObjects.Payment();

            source.Convert(payment);

            // PaymentType is forced to Supplier, whatever value the DTO sent.
            payment.PaymentType = (int)TordeMex.PaymentType.Supplier;

            if (string.IsNullOrWhiteSpace(payment.PaymentNumber) || payment.PaymentNumber.Equals("<<Generated>>"))
            {
                payment.PaymentNumber = ((IUnitOfWorkRepository)Repositories.PayPaymentRepository).NextNumber();
            }

            return payment;
        }

        private void CreateSupplierInvoicePayment(PaySupplierInvoiceRequest request, IPayment payment, IUnitOfWork uow)
        {
            var repository = Repositories.SupplierInvoicePayment;
            var supplierInvoiceRepository = Repositories.SupplierInvoiceRepository;
            // Every invoice in the request is loaded in one query by its id, and each loop pass
            // then picks its own record from this list.
            var invoicesToBePayed = Repositories.SupplierInvoiceRepository.FindSupplierInvoice(new FindSupplierInvoiceRequest { SupplierInvoiceIds = request.SupplierInvoices.Select(inv => inv.Id).ToArray() }).Records;

            foreach (var invoiceToBePayed in request.SupplierInvoices)
            {
                // Each request invoice gets its own link record for the amount applied to it, tied
                // to the payment through PaymentId.
                var supplierInvoicePayment = CreateNewSupplierInvoicePayment(invoiceToBePayed.Id, invoiceToBePayed.AmountApplied);

                supplierInvoicePayment.PaymentId = payment.Id;

                uow.RegisterNew(supplierInvoicePayment, repository);

                var invoiceToBeRetrievedToUpdateStatus = invoicesToBePayed.FirstOrDefault(inv => inv.Id == invoiceToBePayed.Id);

                // Worked example: with subtotal 100, tax 10 and paid 50, applying 40 gives 90,
                // which is less than 110, so the invoice is PartiallyPaid; applying 60 gives 110,
                // which is not less, so it is Paid, and any overpayment is also Paid.
                var totalPaid = invoiceToBeRetrievedToUpdateStatus.PaidAmount + supplierInvoicePayment.PaymentAmount;

                invoiceToBeRetrievedToUpdateStatus.PaidAmount = totalPaid;
                invoiceToBeRetrievedToUpdateStatus.StatusId = totalPaid < invoiceToBeRetrievedToUpdateStatus.Subtotal + invoiceToBeRetrievedToUpdateStatus.TaxTotal ? (int)SupplierInvoiceStatus.PartiallyPaid : (int)SupplierInvoiceStatus.Paid;

                uow.RegisterChanged(invoiceToBeRetrievedToUpdateStatus, supplierInvoiceRepository);
            }
        }

        private void ProcessCreditInvoicePayment(IssuePaymentRequest request, IPayment payment, UnitOfWork uow)
        {
            var repository = Repositories.SupplierInvoicePayment;
            var invoiceToBeRetrievedRepository = Repositories.SupplierInvoiceRepository;
            // Only the single credit invoice named by CreditInvoiceId is loaded, so the loop runs
            // at most once for each record returned.
            var invoicesToBePayed = Repositories.SupplierInvoiceRepository.FindSupplierInvoice(new FindSupplierInvoiceRequest { SupplierInvoiceId = request.CreditInvoiceId }).Records;

            foreach (var invoiceToBeRefund in invoicesToBePayed)
            {
                // The whole payment amount is applied to the credit invoice, not a per-invoice
                // amount as in CreateSupplierInvoicePayment.
                var supplierInvoicePayment = this.CreateNewSupplierInvoicePayment(invoiceToBeRefund.Id, payment.Amount);

                supplierInvoicePayment.PaymentId = payment.Id;

                uow.RegisterNew(supplierInvoicePayment, repository);

                var invoiceToBeRetrievedToUpdateStatus = invoicesToBePayed.FirstOrDefault(inv => inv.Id == invoiceToBeRefund.Id);
                // The new paid total is rounded to two decimals with midpoint away from zero, for
                // example 10.005 becomes 10.01; the supplier payment path does not round.
                invoiceToBeRetrievedToUpdateStatus.PaidAmount = Math.Round(invoiceToBeRetrievedToUpdateStatus.PaidAmount + supplierInvoicePayment.PaymentAmount, 2, MidpointRounding.AwayFromZero);
                // Status values here come from InvoiceStatus, compared against subtotal plus tax
                // in the same way as for supplier payments.
                invoiceToBeRetrievedToUpdateStatus.StatusId = invoiceToBeRetrievedToUpdateStatus.PaidAmount < invoiceToBeRetrievedToUpdateStatus.Subtotal + invoiceToBeRetrievedToUpdateStatus.TaxTotal ? (int)InvoiceStatus.PartiallyPaid : (int)InvoiceStatus.Paid;

                uow.RegisterChanged(invoiceToBeRetrievedToUpdateStatus, invoiceToBeRetrievedRepository);
            }
        }

        /// <summary>
        /// Builds the link between an invoice and a payment with a fresh Id; callers set PaymentId
        /// afterwards.
        /// </summary>
        private IInvoicePayment CreateNewSupplierInvoicePayment(Guid invoiceId, decimal amount)
        {
            var supplierInvoicePayment = new Domain.DomainObjects.InvoicePayment();

            supplierInvoicePayment.Id = Guid.NewGuid();
            supplierInvoicePayment.InvoiceId = invoiceId;
            supplierInvoicePayment.PaymentAmount = amount;

            return supplierInvoicePayment;
        }

        /// <summary>
        /// The payment is rebuilt from the DTO and registered as changed without reading the stored
        /// record; the caller commits.
        /// </summary>
        private void UpdatePayment(UpdatePaymentRequest request, UnitOfWork uow)
        {
            var paymentSummary = GetPaymentToUpdate(request.Payment);
            uow.RegisterChanged(paymentSummary, Repositories.PayPaymentRepository);
        }

        private IPayment GetPaymentToUpdate(Payment source)
        {
            var payment = new Domain.DomainObjects.Payment();
            // Every field of the DTO is copied onto a new domain object, which is what the
            // repository saves on commit.
            source.Convert(payment);

            return payment;
        }
    }
}
