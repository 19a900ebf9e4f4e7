/*
 * Implements the invoice, payment and invoice-template operations of IInvoiceBusiness on top of
 * the repositories and a unit of work. Query methods pass the request to a repository and wrap the
 * records in a successful response. Most command methods validate the session, open a UnitOfWork,
 * let a private Process method register new, changed or removed records, and then commit. Several
 * commands read back what was registered by taking the first New or Amend item of the right type,
 * so the Process step must register that record first. Receiving or issuing a payment registers
 * the payment, then one invoice-payment link per invoice, updates each invoice's paid amount and
 * status, and writes an audit entry. Import, duplicate and create-from-template build invoices and
 * line items from other data, and hand line items, inventory and audit logging to business classes
 * resolved through ObjectFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Calculation;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using ValroRen;
using Invoice = Qualetec.DorlaBex.Service.Common.DTO.Invoice;

namespace Qualetec.DorlaBex.Business {
    /// <summary>
    /// Most operations are explicit interface implementations, so they can only be called through
    /// IInvoiceBusiness; DuplicateInvoice and ProcessAddInvoice are public members of the class
    /// itself.
    /// </summary>
    public class InvoiceBusiness : IInvoiceBusiness {
        #region Query

        /// <summary>
        /// Returns every record the repository matches for the request, converted from IInvoice
        /// domain objects to Invoice DTOs; no session check is made here.
        /// </summary>
        FindInvoiceResponse IInvoiceBusiness.FindInvoice(FindInvoiceRequest request) {
            var invoiceList = Repositories.InvoiceRepository.FindInvoice(request);
            var invoices = Helper.Convert<IInvoice, Invoice>(invoiceList.Records).ToArray();
            return new FindInvoiceResponse {
                Success = true,
                Invoices = invoices
            };
        }

        /// <summary>
        /// When payment ids are given, the invoices linked to those payments through the
        /// invoice-payment records are appended to request.InvoiceIds before the repository query
        /// runs. For example, InvoiceIds [A] and PaymentIds [P1], where P1 paid invoices B and C,
        /// becomes InvoiceIds [A, B, C]. If no link matches, InvoiceIds is left as it came in. The
        /// request object itself is modified, so a caller reusing it sees the merged list.
        /// </summary>
        FindInvoiceSummaryResponse IInvoiceBusiness.FindInvoiceSummary(FindInvoiceSummaryRequest request) {
            if( request.PaymentIds != null && request.PaymentIds.Any() ) {
                var invoiceIds = Repositories.InvoicePayment.Find()
                                             .Where(ip => request.PaymentIds.Contains(ip.PaymentId)).Select(ip => ip.InvoiceId);
                if (invoiceIds.Any()) {
                    var invoiceIdsList = new List<Guid>();
                    // Ids already in the request are kept first and the linked ones are added
                    // after them; a null InvoiceIds starts from an empty list.
                    if (request.InvoiceIds != null && request.InvoiceIds.Any()) {
                        invoiceIdsList.AddRange(request.InvoiceIds);
                    }
                    invoiceIdsList.AddRange(invoiceIds);
                    request.InvoiceIds = invoiceIdsList.ToArray();
                }
            }
            // TotalRows is passed through from the repository result rather than counted here.
            var invoiceList = Repositories.InvoiceRepository.FindInvoiceSummay(request);
            var invoices = invoiceList.Records.ToArray();
            return new FindInvoiceSummaryResponse {
                Success = true, Invoices = invoices, TotalRows = invoiceList.TotalRows
            };
        }

        /// <summary>
        /// Returns the due-invoice rows as the repository produced them; ImportInvoice uses this to
        /// get the row for a just-added invoice before paying it.
        /// </summary>
        FindInvoiceDueResponse IInvoiceBusiness.FindInvoiceDueSummary(FindInvoiceDueRequest request) {
            var invoiceList = Repositories.InvoiceRepository.FindInvoiceDueSummary(request);
            return new FindInvoiceDueResponse {
                Success = true,
                InvoicesDue = invoiceList.Records.ToArray(),
            };
        }

        #endregion

        #region Command

        /// <summary>
        /// Registers the new invoice through ProcessAddInvoice and commits it in a unit of work of
        /// its own. ImportInvoice and DuplicateInvoice call this through the interface, so each
        /// such call commits separately from the rest of their work.
        /// </summary>
        AddInvoiceResponse IInvoiceBusiness.AddInvoice(AddInvoiceRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessAddInvoice(request, uow);
                uow.Commit();
                return new AddInvoiceResponse {Success = true};
            }
        }

        /// <summary>
        /// Creates a credit note copied from an existing invoice. ProcessCreateCreditNote registers
        /// nothing when the invoice is missing or is itself a credit note; the lookup for the first
        /// New item that is an IInvoice then finds none, and a RecordNotFoundException is thrown
        /// before Commit. The type filter is there because the copied line items are created with
        /// the same unit of work and can also be New items.
        /// </summary>
        CreateCreditNoteResponse IInvoiceBusiness.CreateCreditNote(CreateCreditNoteRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessCreateCreditNote(request, uow);
                var creditNote = uow.GetItems(TransactionType.New).FirstOrDefault(q => typeof (IInvoice).IsAssignableFrom(q.GetType())) as IInvoice;
                if(creditNote == null) {
                    throw new RecordNotFoundException("Invoice not found");
                }
                uow.Commit();
                return new CreateCreditNoteResponse {
                    Success = true, CreditNoteId = creditNote.Id
                };
            }
        }

        /// <summary>
        /// Overlays the request DTO on the stored invoice and commits; a missing invoice makes
        /// GetInvoiceToUpdate throw before anything is registered.
        /// </summary>
        UpdateInvoiceResponse IInvoiceBusiness.UpdateInvoice(UpdateInvoiceRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessUpdateInvoice(request, uow);
                uow.Commit();
                return new UpdateInvoiceResponse {Success = true};
            }
        }

        /// <summary>
        /// Removes the invoice and all its line items in one commit; paid invoices and unknown ids
        /// throw from ProcessDeleteInvoice.
        /// </summary>
        DeleteInvoiceResponse IInvoiceBusiness.DeleteInvoice(DeleteInvoiceRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessDeleteInvoice(request, uow);
                uow.Commit();
                return new DeleteInvoiceResponse {Success = true};
            }
        }

        /// <summary>
        /// Marks the invoice void and passes its line items to LineItemBusiness. The invoice
        /// returned is picked by Id from the unit of work's amended items, and it is read before
        /// Commit.
        /// </summary>
        VoidInvoiceResponse IInvoiceBusiness.VoidInvoice(VoidInvoiceRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using(var uow = new UnitOfWork(sessionInfo)) {
                ProcessVoidInvoice(request, uow);
                var updatedInvoice = uow.GetItems(TransactionType.Amend).Cast<IInvoice>().FirstOrDefault(i => i.Id.Equals(request.InvoiceId));
                uow.Commit();
                return new VoidInvoiceResponse {
                    Success = true, Invoice = Helper.Convert<IInvoice, Invoice>(updatedInvoice)
                };
            }
        }

        #endregion

        #region Payment

        /// <summary>
        /// CustomerPaymentValidator checks the payment and the due-invoice rows before anything is
        /// registered, so a rejected request leaves the unit of work empty. The order after that
        /// matters. ProcessReceivePayment must register the payment first, because the payment is
        /// read back as the first New item. Its Id is then stamped on every invoice-payment link
        /// that ProcessInvoicePayment registers afterwards.
        /// </summary>
        ReceivePaymentResponse IInvoiceBusiness.ReceivePayment(ReceivePaymentRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                new CustomerPaymentValidator().Validate(new Tuple<Payment, InvoiceDueSummary[]>(request.Payment, request.Invoices));
                ProcessReceivePayment(request, uow);
                var payment = uow.GetItems(TransactionType.New).FirstOrDefault() as IPayment;
                ProcessInvoicePayment(request, payment, uow);
                uow.Commit();
                return new ReceivePaymentResponse {
                    Success = true
                };
            }
        }

        /// <summary>
        /// Follows the same flow as ReceivePayment for an outgoing payment against
        /// request.CreditInvoiceId. The payment is registered with the pay-payment repository, read
        /// back as the first New item, and then linked to the credit invoice. No validator runs on
        /// this path.
        /// </summary>
        IssuePaymentResponse IInvoiceBusiness.IssuePayment(IssuePaymentRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessIssuePayment(request, uow);
                var payment = uow.GetItems(TransactionType.New).FirstOrDefault() as IPayment;
                ProcessCreditInvoicePayment(request, payment, uow);
                uow.Commit();
                return new IssuePaymentResponse {
                    Success = true
                };
            }
        }

        /// <summary>
        /// Registers a payment built only from the request DTO as changed and commits;
        /// GetPaymentToUpdate does not read the stored payment.
        /// </summary>
        UpdatePaymentResponse IInvoiceBusiness.UpdatePayment(UpdatePaymentRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessUpdateReceivePayment(request, uow);
                uow.Commit();
                return new UpdatePaymentResponse {Success = true};
            }
        }

        /// <summary>
        /// Unlike the other commands, this one makes no session check and opens a UnitOfWork
        /// without session info. The voided payment is picked by Id from the amended items before
        /// Commit and returned as a Payment DTO.
        /// </summary>
        VoidPaymentResponse IInvoiceBusiness.VoidPayment(VoidPaymentRequest request) {
            using (var uow = new UnitOfWork()) {
                ProcessVoidPayment(request, uow);
                var voidPayment = uow.GetItems(TransactionType.Amend).Cast<IPayment>().Where(p => p.Id.Equals(request.PaymentId)).FirstOrDefault();
                uow.Commit();
                return new VoidPaymentResponse { Success = true, Payment = Helper.Convert<IPayment, Payment>(voidPayment)};
            }
        }

        /// <summary>
        /// Converts the received-payment records that match the request to Payment DTOs; TotalRows
        /// is not set on this response.
        /// </summary>
        FindPaymentResponse IInvoiceBusiness.FindPayment(FindPaymentRequest request) {
            var response = Repositories.ReceivePaymentRepository.FindReceivedPayment(request);
            var result = new FindPaymentResponse();
            result.Success = true;
            result.Payments = Helper.Convert<IPayment, Payment>(response.Records).ToArray();

            return result;
        }

        FindReceivedInvoicePaymentResponse IInvoiceBusiness.FindReceivedInvoicePayment(FindReceivedInvoicePaymentRequest request) {
            var response = Repositories.ReceivePaymentRepository.FindReceivedInvoicePayment(request);
            var result = new FindReceivedInvoicePaymentResponse();
            result.Success = true;
            result.InvoicePayments = Helper.Convert<InvoicePayment, InvoicePayment>(response.Records).ToArray();
            return result;
        }

        /// <summary>
        /// Unlike FindPayment, this response carries the repository's TotalRows alongside the
        /// converted summaries.
        /// </summary>
        FindPaymentSummaryResponse IInvoiceBusiness.FindPaymentSummary(FindPaymentSummaryRequest request) {
            var response = Repositories.ReceivePaymentRepository.FindReceivedPaymentSummary(request);
            var result = new FindPaymentSummaryResponse();
            result.Success = true;
            result.Payments = Helper.Convert<PaymentSummary, PaymentSummary>(response.Records).ToArray();
            result.TotalRows = response.TotalRows;
            return result;
        }

        /// <summary>
        /// Returns the invoice-payment summary rows unconverted, exactly as the repository built
        /// them.
        /// </summary>
        FindInvoicePaymentResponse IInvoiceBusiness.FindInvoicePaymentSummary(FindInvoicePaymentRequest request) {
            var response = Repositories.InvoicePayment.FindInvoicePaymentSummary(request);
            var result = new FindInvoicePaymentResponse();
            result.Success = true;
            result.Invoices = response.Records.ToArray();
            return result;
        }

        #endregion

        #region Link Customer Invoice

        /// <summary>
        /// The invoice is loaded before the unit of work is opened. When it is missing, the method
        /// answers with Success false and a message rather than throwing. CustomerId and InvoiceTo
        /// are both set to the new customer, in the same way ImportInvoice and
        /// ProcessCreateInvoiceFromTemplate fill both with one customer. VehicleId is overwritten
        /// with whatever the request carries.
        /// </summary>
        LinkInvoiceToCustomerResponse IInvoiceBusiness.LinkInvoiceToCustomer(LinkInvoiceToCustomerRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            var invoice = Repositories.InvoiceRepository.Find().FirstOrDefault(i => i.Id.Equals(request.InvoiceId));
            if(invoice == null) {
                return new LinkInvoiceToCustomerResponse {
                    Success = false, Message = "Invoice not found."
                };
            }
            using (var uow = new UnitOfWork(sessionInfo)) {
                // link to new customer.
                invoice.CustomerId = request.CustomerId;
                invoice.InvoiceTo = request.CustomerId;
                invoice.VehicleId = request.VehicleId;
                uow.RegisterChanged(invoice, Repositories.InvoiceRepository);
                uow.Commit();
            }
            return new LinkInvoiceToCustomerResponse {Success = true};
        }

        #endregion

        #region Invoice Template

        /// <summary>
        /// Filters are applied in order: first by the id list when one is given, then by a
        /// case-insensitive substring of the description. Paging is optional, and the total is
        /// counted before Skip and Take so that it covers all matches. For example, 25 matching
        /// templates with Skip 10 and Take 10 return TotalRows 25 and ten templates. Without
        /// paging, every match is returned and TotalRows stays 0.
        /// </summary>
        FindInvoiceTemplateResponse IInvoiceBusiness.FindInvoiceTemplate(FindInvoiceTemplateRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            var result = Repositories.InvoiceTemplate.Find();
            if (request.InvoiceIds != null && request.InvoiceIds.Any()) {
                result = result.Where(q => request.InvoiceIds.Contains( q.Id));
            }
            if( !string.IsNullOrWhiteSpace( request.InvoiceDescription))  {
                // Both sides are lowered, so a search for Brake matches a description reading
                // front BRAKE service.
                result = result.Where(q => q.Description.ToLower().Contains(request.InvoiceDescription.ToLower()));
            }
            var skip = request.Paging;
            int count = 0;
            if (skip != null) {
                count = result.Count();
                result = result.Skip(skip.Skip).Take(skip.Take);
            }

            return new FindInvoiceTemplateResponse {
                Success = true,
                TotalRows = count,
                InvoiceTemplates = Helper.Convert<IInvoiceTemplate, InvoiceTemplate>(result).ToArray()
            };
        }

        /// <summary>
        /// The template returned is the first New item, which is the one ProcessAddInvoiceTemplate
        /// registered; it is read before Commit.
        /// </summary>
        AddInvoiceTemplateResponse IInvoiceBusiness.AddInvoiceTemplate(AddInvoiceTemplateRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessAddInvoiceTemplate(request, uow);
                var newTemplate = uow.GetItems(TransactionType.New).FirstOrDefault() as IInvoiceTemplate;
                uow.Commit();

                return new AddInvoiceTemplateResponse {
                    Success = true, 
                    InvoiceTemplate = Helper.Convert<InvoiceTemplate>(newTemplate)
                };
            }
        }

        UpdateInvoiceTempateResponse IInvoiceBusiness.UpdateInvoiceTemplate(UpdateInvoiceTemplateRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessUpdateInvoiceTemplate(request, uow);
                uow.Commit();
            }
            return new UpdateInvoiceTempateResponse {
                Success = true
            };
        }

        DeleteInvoiceTemplateResponse IInvoiceBusiness.DeleteInvoiceTemplate(DeleteInvoiceTemplateRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessDeleteInvoiceTemplate(request, uow);
                uow.Commit();
            }
            return new DeleteInvoiceTemplateResponse {
                Success = true
            };
        }

        /// <summary>
        /// The request is checked before any work starts. A customer is required, and a vehicle is
        /// required for every customer except the one held in RepositorySession.CashSalesId.
        /// LineItemTemplateValidator then checks the template id. The id returned is that of the
        /// first IInvoice registered as New, which is the invoice built in
        /// ProcessCreateInvoiceFromTemplate.
        /// </summary>
        CreateInvoiceFromTemplateResponse IInvoiceBusiness.CreateInvoiceFromTemplate(CreateInvoiceFromTemplateRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            if (request.CustomerId == Guid.Empty) {
                throw new InvalidOperationException("Customer is required.");
            }
            if ((request.VehicleId == Guid.Empty) 
                    && (request.CustomerId != RepositorySession.CashSalesId)) {
                throw new InvalidOperationException("Vehicle is required.");
            }
            new LineItemTemplateValidator().Validate(request.InvoiceTemplateId);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ProcessCreateInvoiceFromTemplate(request, uow);
                var invoice = uow.GetItems(TransactionType.New).Where(q => typeof (IInvoice).IsAssignableFrom(q.GetType())).FirstOrDefault() as IInvoice;
                uow.Commit();

                return new CreateInvoiceFromTemplateResponse {
                    Success = true, InvoiceId = invoice.Id
                };
            }
        }

        #endregion

        #region Import Invoice

        /// <summary>
        /// Turns imported rows into invoices, line items and, for rows with a paid date, received
        /// payments; a null or empty record list throws ArgumentException. Each record goes through
        /// the public AddInvoice, AddLineItem, FindInvoiceDueSummary and ReceivePayment operations.
        /// AddInvoice and ReceivePayment each commit their own unit of work, so records already
        /// processed stay saved if a later record throws. Rows that fail the matching rules below
        /// are skipped without notice, and the response is still Success true.
        /// </summary>
        ImportInvoiceResponse IInvoiceBusiness.ImportInvoice(ImportInvoiceRequest request) {
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            if(request.InvoiceRecords == null || !request.InvoiceRecords.Any()) {
                throw new ArgumentException("InvoiceRecords");
            }
            var invoiceRepo = Repositories.InvoiceRepository;
            var customerRepo = Repositories.CustomerRepository;

            // The explicitly implemented operations can only be reached through their interfaces,
            // so the resolved instances are held as interface types.
            IInvoiceBusiness invcoiceBusiness = ObjectFactory.Resolve<InvoiceBusiness>();
            ILineItemBusiness lineItemBusiness = ObjectFactory.Resolve<LineItemBusiness>();
            // The customer preference set and its values are looked up once, before the loop.
            // Those values supply the default payment term for customers who have none of their
            // own.
            var prefType = Repositories.PreferenceRepository.Find().FirstOrDefault(x => x.PreferenceType == ((int)(TordeMex.PreferenceType.Customer)));
            var preferenceValues = Repositories.PreferenceValueRepository.Find().Where(x => x.PreferenceId == prefType.Id);
            foreach(var invoiceRecord in request.InvoiceRecords) {
                // A record is processed when the import carries no line items at all, or when this
                // record has at least one line. So with HasLineItem set, records without line
                // items are skipped.
                if( !request.HasLineItem || (invoiceRecord.LineItems != null && invoiceRecord.LineItems.Any())) {
                    // The customer is matched against InvoiceTo by name, ignoring case. A record
                    // whose name matches no customer is skipped, because no customer is created
                    // here.
                    var existingCustomer = customerRepo.All().FirstOrDefault(x => x.CustomerName.Equals(invoiceRecord.InvoiceTo, StringComparison.InvariantCultureIgnoreCase));
                    if(existingCustomer != null) {
                        // A non-void invoice with the same number, compared ignoring case, for the
                        // same customer means the record is skipped. A voided invoice with that
                        // number does not block a new one.
                        if(invoiceRepo.Find().FirstOrDefault(x => x.InvoiceTo == existingCustomer.Id
                                && x.InvoiceNumber.Equals(invoiceRecord.InvoiceNumber, StringComparison.InvariantCultureIgnoreCase)
                                && x.IsVoid == false) == null) {
                            var newInvoice = Invoice.CreateNew(TordeMex.InvoiceType.Invoice);
                            newInvoice.ContactId = existingCustomer.PrimaryContactId;
                            newInvoice.CustomerId = existingCustomer.Id;
                            newInvoice.InvoiceDate = invoiceRecord.InvoiceDate;
                            newInvoice.InvoiceNumber = invoiceRecord.InvoiceNumber;
                            newInvoice.InvoiceTo = existingCustomer.Id;
                            newInvoice.InvoiceType = (int) TordeMex.InvoiceType.Invoice;
                            // Totals are rounded to cents with MidpointRounding.AwayFromZero, so
                            // 10.125 becomes 10.13 where the default banker's rounding would give
                            // 10.12.
                            newInvoice.Subtotal = Math.Round(invoiceRecord.TotalExcGst, 2, MidpointRounding.AwayFromZero);
                            newInvoice.TaxTotal = Math.Round(invoiceRecord.GstAmount, 2, MidpointRounding.AwayFromZero);
                            // The due date is set equal to the invoice date; payment terms are not
                            // used to move it on import.
                            newInvoice.DueDate = invoiceRecord.InvoiceDate;
                            newInvoice.Memo = "Imported invoice";
                            // The customer's own payment term is used first. Otherwise the
                            // preference value described as DefaultPaymentTerm, matched ignoring
                            // case, is used. If there is neither, the term is left as
                            // Invoice.CreateNew set it.
                            if (existingCustomer.PaymentTermId.HasValue) {
                                newInvoice.PaymentTermId = existingCustomer.PaymentTermId.Value;
                            }else {
                                var defaultPaymentTerm = prefType == null ? null : preferenceValues.FirstOrDefault(x => x.PreferenceDescription.Equals("DefaultPaymentTerm", StringComparison.InvariantCultureIgnoreCase));
                                if (defaultPaymentTerm != null) {
                                    newInvoice.PaymentTermId = (Guid)defaultPaymentTerm.Value;
                                }
                            }
                            
                            newInvoice.StatusId = (int) TordeMex.InvoiceStatus.Open;
                            // AddInvoice checks the session again and commits the invoice before
                            // its line items are built. Line items and the payment are only added
                            // when it reports success.
                            var addInvoiceResponse = invcoiceBusiness.AddInvoice(new AddInvoiceRequest {
                                Invoice = newInvoice, 
                                SessionId = request.SessionId
                            });
                            if(addInvoiceResponse.Success) {

                                var newLineItems = new List<LineItem>();
                                // Without line items, one custom line stands for the whole
                                // invoice: quantity 1, with unit cost and unit sell both equal to
                                // the unrounded total excluding GST.
                                if (!request.HasLineItem){
                                    var newLineItem = LineItem.CreateNew();
                                    newLineItem.ActionId = newInvoice.Id;
                                    newLineItem.LineItemSubType = (int)TordeMex.LineItemSubType.Custom;
                                    newLineItem.LineItemType = (int)TordeMex.LineItemType.Invoice;
                                    newLineItem.PriceTypeId = (int) TordeMex.PriceType.NormalRetail;
                                    newLineItem.ProductDescription = request.ItemDescriptionForLineItemLess;
                                    newLineItem.CostingType = (int)TordeMex.Costing.FIFO;
                                    newLineItem.Quantity = 1;
                                    if (invoiceRecord.GstAmount > 0){
                                        newLineItem.TaxAmount = invoiceRecord.GstAmount / 100;
                                    }
                                    newLineItem.TaxType = (int) TordeMex.TaxType.Taxable;
                                    newLineItem.UnitCost = invoiceRecord.TotalExcGst;
                                    newLineItem.UnitSell = invoiceRecord.TotalExcGst;
                                    newLineItems.Add(newLineItem);
                                }else {
                                    // With line items, each imported line becomes a custom invoice
                                    // line that carries its quantity, with unit cost and unit sell
                                    // both taken from the imported unit sell. The description is
                                    // the same request-wide text used for imports without line
                                    // items.
                                    foreach(var invoiceItemLine in invoiceRecord.LineItems) {
                                        var newLineItem = LineItem.CreateNew();
                                        newLineItem.ActionId = newInvoice.Id;
                                        newLineItem.LineItemSubType = (int)TordeMex.LineItemSubType.Custom;
                                        newLineItem.LineItemType = (int)TordeMex.LineItemType.Invoice;
                                        newLineItem.PriceTypeId = (int)TordeMex.PriceType.NormalRetail;
                                        newLineItem.ProductDescription = request.ItemDescriptionForLineItemLess;
                                        newLineItem.CostingType = (int)TordeMex.Costing.FIFO;
                                        newLineItem.Quantity = invoiceItemLine.Quantity;
                                        if (invoiceItemLine.TaxAmount > 0){
                                            newLineItem.TaxAmount = invoiceItemLine.TaxAmount / 100;
                                        }
                                        newLineItem.TaxType = (int)TordeMex.TaxType.Taxable;
                                        newLineItem.UnitCost = invoiceItemLine.UnitSell;
                                        newLineItem.UnitSell = invoiceItemLine.UnitSell;
                                        newLineItems.Add(newLineItem);
                                    }
                                }
                                // All lines of the record are added in one AddLineItem call and
                                // tied to the invoice through ActionId.
                                lineItemBusiness.AddLineItem(new AddLineItemRequest {
                                    LineItems = newLineItems.ToArray(),
                                    SessionId = request.SessionId
                                });

                                // A paid date turns into an approved cash receive payment for the
                                // invoice total less what the invoice already shows as paid. With
                                // Subtotal 200.00, TaxTotal 20.00 and PaidAmount 0, the payment is
                                // 220.00. The <<Generated>> number makes CreateNewPayment draw the
                                // next receive-payment number.
                                if(invoiceRecord.DatePaid.HasValue) {
                                    var newPayment = Payment.CreateNew();
                                    newPayment.PaymentNumber = "<<Generated>>";
                                    newPayment.Amount = (newInvoice.Subtotal + newInvoice.TaxTotal) - newInvoice.PaidAmount;
                                    newPayment.EntityId = existingCustomer.Id;
                                    newPayment.PaymentDate = invoiceRecord.DatePaid.Value;
                                    newPayment.PaymentMethodId = (int)TordeMex.PaymentMethod.Cash;
                                    newPayment.PaymentStatus = (int)TordeMex.PaymentStatus.Approved;
                                    newPayment.PaymentType = (int)TordeMex.PaymentType.Receive;
                                    // The new invoice's row is taken from the customer's
                                    // outstanding invoices, so ReceivePayment gets the due-summary
                                    // row it validates. The full payment amount is applied to that
                                    // one row. If the customer shows no outstanding invoices, no
                                    // payment is recorded.
                                    var outStandingInvoices = invcoiceBusiness.FindInvoiceDueSummary(new FindInvoiceDueRequest {
                                                                                                                                   InvoiceTo = newInvoice.InvoiceTo,
                                                                                                                                   SessionId = request.SessionId
                                                                                                                               })
                                                                              .InvoicesDue;
                                    if(outStandingInvoices != null && outStandingInvoices.Any()) {
                                        var match = outStandingInvoices.Where(x => x.Id == newInvoice.Id).First();
                                        match.AmountApplied = newPayment.Amount;

                                        invcoiceBusiness.ReceivePayment(new ReceivePaymentRequest {
                                                                                                      Invoices = new InvoiceDueSummary[]{match},
                                                                                                      Payment = newPayment,
                                                                                                      SessionId = request.SessionId
                                                                                                  });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return new ImportInvoiceResponse {Success = true};
        }

        #endregion

        #region Duplicate Invoice

        /// <summary>
        /// The id check runs before the session check, and a missing source invoice yields Success
        /// false instead of an exception. The copy and its line items are built first. AddInvoice
        /// then registers and commits the invoice in its own unit of work. The line items are
        /// registered in this method's unit of work and committed afterwards, so the invoice stays
        /// saved even if the line-item step throws.
        /// </summary>
        public DuplicateInvoiceResponse DuplicateInvoice(DuplicateInvoiceRequest request) {
            if(request.InvoiceId == Guid.Empty) {
                throw new ArgumentException("InvoiceId");
            }
            IApplicationSession sessionInfo;
            SessionHelper.ValidateSession(request, out sessionInfo);
            var invoice = Repositories.InvoiceRepository.Find().FirstOrDefault(x => x.Id == request.InvoiceId);
            if(invoice == null) {
                return new DuplicateInvoiceResponse {
                    Success = false, Message = "Nothing to duplicate"
                };
            }
            var duplInvoice = DuplicateInvoice(invoice);
            var duplLineItems = DuplicateInvoiceLineItems(invoice, duplInvoice);
            using (var uow = new UnitOfWork(sessionInfo)) {
                ((IInvoiceBusiness) this).AddInvoice(new AddInvoiceRequest {Invoice = duplInvoice, SessionId = request.SessionId});
                // DuplicateInvoiceLineItems returns null rather than an empty array when the
                // source has no lines, and in that case nothing is added.
                if (duplLineItems != null) {
                    ((ILineItemBusiness) ObjectFactory.Resolve<LineItemBusiness>()).ProcessAddLineItem(new AddLineItemRequest {
                        LineItems = duplLineItems
                    }, uow, new List<ILineItem>());
                }
                uow.Commit();
            }
            return new DuplicateInvoiceResponse {
                Success = true,
                Invoice = duplInvoice,
            };
        }

        #endregion

        #region ProcessAdd

        /// <summary>
        /// Unlike the other Process methods this one is public. It registers the invoice in the
        /// caller's unit of work and never commits. The DTO's fields are validated first, and then
        /// CreateNewInvoice builds the domain record.
        /// </summary>
        public void ProcessAddInvoice(AddInvoiceRequest request, IUnitOfWork uow) {
            var repo = Repositories.InvoiceRepository;
            request.Invoice.EnsureFieldValid();
            var newInvoice = CreateNewInvoice(request.Invoice);
            uow.RegisterNew(newInvoice, repo);
        }

        /// <summary>
        /// Only an invoice that is not itself a credit note can be credited; otherwise nothing is
        /// registered. The credit note is registered as New before its line items are created.
        /// CreateCreditNoteLineItems receives the credit note and the unit of work, and
        /// CalculateInvoiceHeader then derives the credit note's header from the lines it returns.
        /// </summary>
        private void ProcessCreateCreditNote(CreateCreditNoteRequest request, UnitOfWork uow) {
            var invoiceRepository = Repositories.InvoiceRepository;
            var invoice = Repositories.InvoiceRepository.Find()
                                      .FirstOrDefault(i => i.Id.Equals(request.InvoiceId) && i.InvoiceType != (int) TordeMex.InvoiceType.CreditNote);
            if(invoice != null) {
                var creditNote = CreateNewCreditNote(invoice);
                creditNote.StatusId = (int) TordeMex.InvoiceStatus.Open;
                uow.RegisterNew(creditNote, invoiceRepository);
                // copy line items and calculate the invoice
                ILineItemBusiness lineItemBusiness = ObjectFactory.Resolve<LineItemBusiness>();
                var lineItems = lineItemBusiness.CreateCreditNoteLineItems(invoice.Id, creditNote, uow);
                
                lineItemBusiness.CalculateInvoiceHeader(creditNote, lineItems);
            }
        }

        /// <summary>
        /// Builds a new domain Invoice from the DTO through Helper.Convert. An invoice number that
        /// is blank, whitespace or the literal &lt;&lt;Generated&gt;&gt; is replaced with the
        /// repository's next number. Any other number is kept as given, which is how imported
        /// invoices keep their source numbers.
        /// </summary>
        private IInvoice CreateNewInvoice(Invoice source) {
            var record = new Qualetec.DorlaBex.Domain.DomainObjects.Invoice();
            Helper.Convert(source, record);
            if(string.IsNullOrWhiteSpace(record.InvoiceNumber) || record.InvoiceNumber.Equals("<<Generated>>")) {
                record.InvoiceNumber = Repositories.InvoiceRepository.NextNumber();
            }

            return record;
        }

        /// <summary>
        /// Builds the credit-note DTO from the original invoice, then gives it a fresh Id, the
        /// credit-note type, a paid amount of 0, and a null number so that CreateNewInvoice
        /// generates one. The memo names the original invoice; for an original numbered 1042 it
        /// reads Credit note; Invoice No. 1042.
        /// </summary>
        private IInvoice CreateNewCreditNote(IInvoice invoice) {
            var source = Invoice.CreateNew(TordeMex.InvoiceType.Invoice);
            Helper.Convert(invoice, source);
            source.Id = Guid.NewGuid();
            source.InvoiceType = (int) TordeMex.InvoiceType.CreditNote;
            source.InvoiceNumber = null;
            source.Memo = string.Format("Credit note; Invoice No. {0}", invoice.InvoiceNumber);
            source.PaidAmount = 0;
            return CreateNewInvoice(source);
        }

        #endregion

        #region ProcessUpdate

        /// <summary>
        /// The DTO's fields are validated before the stored invoice is looked up and overlaid.
        /// </summary>
        private void ProcessUpdateInvoice(UpdateInvoiceRequest request, IUnitOfWork uow) {
            var repo = Repositories.InvoiceRepository;
            request.Invoice.EnsureFieldValid();
            var record = GetInvoiceToUpdate(request.Invoice);
            uow.RegisterChanged(record, repo);
        }


        #endregion

        #region ProcessDelete

        /// <summary>
        /// Paid invoices cannot be deleted; every other status can. The invoice's line items, found
        /// by ActionId, are registered for removal through LineItemBusiness before the invoice
        /// itself, all in the caller's unit of work.
        /// </summary>
        private void ProcessDeleteInvoice(DeleteInvoiceRequest request, IUnitOfWork uow) {
            var invoice = Repositories.InvoiceRepository.FindInvoice(new FindInvoiceRequest {InvoiceId = request.InvoiceId})
                                      .Records.FirstOrDefault();
            if(invoice == null) {
                throw new RecordNotFoundException("Invoice not found");
            }

            if(invoice.StatusId == (int) TordeMex.InvoiceStatus.Paid) {
                throw new InvalidOperationException("Not allow to delete paid Invoice");
            }

            ILineItemBusiness invoiceLineItemBusiness = ObjectFactory.Resolve<LineItemBusiness>();
            invoiceLineItemBusiness.ProcessDeleteLineItem(new DeleteLineItemRequest {
                    LineItemIds = Repositories.LineItemRepository.FindLineItem(new FindLineItemRequest {ActionId = invoice.Id})
                                              .Records.Select(li => li.Id).ToArray()
                }, uow);

            uow.RegisterRemoved(invoice, Repositories.InvoiceRepository);
        }

        #endregion

        #region ProcessVoid

        /// <summary>
        /// Sets IsVoid on the invoice and then passes its id, with the Invoice line-item type, to
        /// HeaderTransactionVoid in the same unit of work. Unlike delete, no status check is made.
        /// </summary>
        private void ProcessVoidInvoice(VoidInvoiceRequest request, UnitOfWork uow) {
            var invoice = Repositories.InvoiceRepository.FindInvoice(new FindInvoiceRequest {InvoiceId = request.InvoiceId}).Records.FirstOrDefault();
            if(invoice == null) {
                throw new RecordNotFoundException("Invoice not found");
            }
            invoice.IsVoid = true;
            uow.RegisterChanged(invoice, Repositories.InvoiceRepository);
            ((ILineItemBusiness) ObjectFactory.Resolve<LineItemBusiness>()).HeaderTransactionVoid(TordeMex.LineItemType.Invoice, invoice.Id, uow);
        }

        #endregion

        #region GetForUpdate

        /// <summary>
        /// Throws RecordNotFoundException for an unknown id. Otherwise the DTO values are written
        /// onto the loaded record, and that record is what gets registered as changed.
        /// </summary>
        private IInvoice GetInvoiceToUpdate(Invoice source) {
            var record = Repositories.InvoiceRepository.Find().FirstOrDefault(inv => inv.Id.Equals(source.Id));
            if(record == null) {
                throw new RecordNotFoundException("Invoice");
            }

            Helper.Convert(source, record);
            return record;
        }

        #endregion        

        #region CreatePayment

        /// <summary>
        /// Validates the payment DTO and registers it as a new received payment, numbered from the
        /// receive-payment sequence when the number is blank or &lt;&lt;Generated&gt;&gt;.
        /// </summary>
        private void ProcessReceivePayment(ReceivePaymentRequest request, IUnitOfWork uow) {
            var repo = Repositories.ReceivePaymentRepository;
            request.Payment.EnsureFieldValid();
            var newPayment = CreateNewPayment(request.Payment);
            uow.RegisterNew(newPayment, repo);
        }

        /// <summary>
        /// Issued payments are registered with the pay-payment repository and numbered from its own
        /// sequence, which is separate from received payments.
        /// </summary>
        private void ProcessIssuePayment(IssuePaymentRequest request, UnitOfWork uow) {
            var repo = Repositories.PayPaymentRepository;
            request.Payment.EnsureFieldValid();
            var newPayment = CreateNewIssuePayment(request.Payment);
            uow.RegisterNew(newPayment, repo);
        }

        #endregion

        #region GetPayment

        /// <summary>
        /// The record is the DTO converted onto a new domain object, so the changed payment carries
        /// exactly the request's values, including its Id.
        /// </summary>
        private void ProcessUpdateReceivePayment(UpdatePaymentRequest request, IUnitOfWork uow) {
            var record = GetPaymentToUpdate(request.Payment);
            uow.RegisterChanged(record, Repositories.ReceivePaymentRepository);
        }

        #endregion

        #region CreateInvoicePayment

        /// <summary>
        /// For each due-invoice row, one invoice-payment link for the applied amount is registered
        /// and tied to the payment's Id. The matching invoice, loaded in one query up front, gets
        /// its paid amount raised and its status set. Both amounts are rounded to cents before they
        /// are compared. For example, Subtotal 100.00, TaxTotal 15.00 and PaidAmount 50.00 with
        /// 65.00 applied gives 115.00 against 115.00, so Paid; 40.00 applied gives 90.00, so
        /// PartiallyPaid.
        /// </summary>
        private void ProcessInvoicePayment(ReceivePaymentRequest request, IPayment payment, IUnitOfWork uow) {
            var invoicePaymentRepo = Repositories.InvoicePayment;
            var invoiceRepo = Repositories.InvoiceRepository;
            IAuditLogBusiness auditLogBusiness = ObjectFactory.Resolve<AuditLogBusiness>();
            var invoices = Repositories.InvoiceRepository.FindInvoice(new FindInvoiceRequest
                                                                           {
                                                                               InvoiceIds = request.Invoices.Select(inv => inv.Id).ToArray()
                                                                           }).Records;
            foreach(var invoiceToBePayed in request.Invoices) {
                var invoicePayment = CreateNewInvoicePayment(invoiceToBePayed.Id, invoiceToBePayed.AmountApplied);
                invoicePayment.PaymentId = payment.Id;
                uow.RegisterNew(invoicePayment, invoicePaymentRepo);
                var invoice = invoices.FirstOrDefault(inv => inv.Id == invoiceToBePayed.Id);
                var paidAmount = Math.Round(invoice.PaidAmount + invoicePayment.PaymentAmount, 2, MidpointRounding.AwayFromZero);
                var totalAmount = Math.Round(invoice.Subtotal + invoice.TaxTotal, 2, MidpointRounding.AwayFromZero);
                invoice.PaidAmount = paidAmount;
                invoice.StatusId = paidAmount >= totalAmount ? (int) TordeMex.InvoiceStatus.Paid : (int) TordeMex.InvoiceStatus.PartiallyPaid;

                uow.RegisterChanged(invoice, invoiceRepo);
                // The audit text shows the whole payment amount, not only the part applied to this
                // invoice.
                auditLogBusiness.AuditLog(AuditLog.CreateNewAuditLog(string.Format("You recorded a {0:c} payment. ({1}) Payment date: {2:d}", payment.Amount, GetPaymentMethod(payment.PaymentMethodId), payment.PaymentDate),
                                                                     (int) TordeMex.AuditLogTopic.Invoice, invoice.Id), uow);
            }
        }
        /// <summary>
        /// Handles the refund path for an issued payment: the credit invoice named in the request
        /// receives one link for the whole payment amount. The paid amount is rounded to cents but
        /// compared with the unrounded Subtotal plus TaxTotal. Below that total the status is
        /// PartiallyPaid; at or above it, Paid. The audit text adds the customer name found by
        /// GetEntityName.
        /// </summary>
        private void ProcessCreditInvoicePayment(IssuePaymentRequest request, IPayment payment, UnitOfWork uow) {
            var invoicePaymentRepo = Repositories.InvoicePayment;
            var invoiceRepo = Repositories.InvoiceRepository;
            IAuditLogBusiness auditLogBusiness = ObjectFactory.Resolve<AuditLogBusiness>();
            var invoices = Repositories.InvoiceRepository.FindInvoice(new FindInvoiceRequest {InvoiceIds = new[] { request.CreditInvoiceId }}).Records;
            foreach (var invoiceToBeRefund in invoices) {
                var invoicePayment = CreateNewInvoicePayment(invoiceToBeRefund.Id, payment.Amount);
                invoicePayment.PaymentId = payment.Id;
                uow.RegisterNew(invoicePayment, invoicePaymentRepo);
                var invoice = invoices.FirstOrDefault(inv => inv.Id == invoiceToBeRefund.Id);
                invoice.PaidAmount = Math.Round(invoice.PaidAmount + invoicePayment.PaymentAmount, 2, MidpointRounding.AwayFromZero);
                invoice.StatusId = invoice.PaidAmount < (invoice.Subtotal + invoice.TaxTotal) ? (int) TordeMex.InvoiceStatus.PartiallyPaid : (int) TordeMex.InvoiceStatus.Paid;
                uow.RegisterChanged(invoice, invoiceRepo);
                auditLogBusiness.AuditLog(AuditLog.CreateNewAuditLog(string.Format("You recorded a {0:c} issue payment to {3}. ({1}) Payment date: {2:d}", payment.Amount, GetPaymentMethod(payment.PaymentMethodId), payment.PaymentDate, GetEntityName(payment.EntityId)),
                                                                     (int)TordeMex.AuditLogTopic.Invoice, invoice.Id), uow);
            }
        }
        #endregion       

        #region VoidPayment

        /// <summary>
        /// Marks the received payment void and registers it as changed. No invoice-payment links,
        /// invoice paid amounts or invoice statuses are changed here.
        /// </summary>
        private void ProcessVoidPayment(VoidPaymentRequest request, IUnitOfWork uow) {
            var repo = Repositories.ReceivePaymentRepository;
            var record = GetPayment(request.PaymentId);
            record.IsVoid = true;
            uow.RegisterChanged(record, repo);
        }

        #endregion

        #region Create

        private IPayment CreateNewPayment(Payment source) {
            var destination = new Qualetec.DorlaBex.Domain.DomainObjects.Payment();
            Helper.Convert(source, destination);
            if(string.IsNullOrWhiteSpace(destination.PaymentNumber) || destination.PaymentNumber.Equals("<<Generated>>")) {
                destination.PaymentNumber = Repositories.ReceivePaymentRepository.NextNumber();
            }

            return destination;
        }

        private IPayment CreateNewIssuePayment(Payment source) {
            var destination = new Qualetec.DorlaBex.Domain.DomainObjects.Payment();
            Helper.Convert(source, destination);
            if (string.IsNullOrWhiteSpace(destination.PaymentNumber) || destination.PaymentNumber.Equals("<<Generated>>")) {
                destination.PaymentNumber = Repositories.PayPaymentRepository.NextNumber();
            }

            return destination;
        }

        /// <summary>
        /// Each link gets a fresh Id. PaymentId is left for the caller to set once the payment
        /// exists.
        /// </summary>
        private IInvoicePayment CreateNewInvoicePayment(Guid invoiceId, decimal amount) {
            var destinfation = new Qualetec.DorlaBex.Domain.DomainObjects.InvoicePayment {Id = Guid.NewGuid(), InvoiceId = invoiceId, PaymentAmount = amount};
            return destinfation;
        }

        #endregion

        #region GetPayment

        private IPayment GetPaymentToUpdate(Payment source) {
            var destination = new Qualetec.DorlaBex.Domain.DomainObjects.Payment();
            Helper.Convert(source, destination);
            return destination;
        }

        /// <summary>
        /// Looks the payment up through the received-payment query; FirstOrDefault yields null for
        /// an unknown id.
        /// </summary>
        private IPayment GetPayment(Guid paymentId) {
            return Repositories.ReceivePaymentRepository.FindReceivedPayment(new FindPaymentRequest {PaymentId = paymentId})
                               .Records.FirstOrDefault();
        }
        #endregion


        #region ProcessAdd

        /// <summary>
        /// Validates and registers a new template; unlike invoices and payments, templates get no
        /// generated number.
        /// </summary>
        private void ProcessAddInvoiceTemplate(AddInvoiceTemplateRequest request, UnitOfWork uow) {
            var repo = Repositories.InvoiceTemplate;
            request.InvoiceTemplate.EnsureFieldValid();
            var newTemplate = CreateNewInvoieTemplate(request.InvoiceTemplate);
            uow.RegisterNew(newTemplate, repo);
        }

        private IInvoiceTemplate CreateNewInvoieTemplate(InvoiceTemplate source) {
            var record = new Qualetec.DorlaBex.Domain.DomainObjects.InvoiceTemplate();
            Helper.Convert(source, record);
            return record;
        }

        #endregion

        #region ProcessUpdate

        /// <summary>
        /// Loads the stored template and overlays the DTO before registering it as changed; an
        /// unknown id throws.
        /// </summary>
        private void ProcessUpdateInvoiceTemplate(UpdateInvoiceTemplateRequest request, UnitOfWork uow) {
            var repo = Repositories.InvoiceTemplate;
            request.InvoiceTemplate.EnsureFieldValid();
            var record = GetInvoiceTemplateToUpdate(request.InvoiceTemplate);
            uow.RegisterChanged(record, repo);
        }

        private IInvoiceTemplate GetInvoiceTemplateToUpdate(InvoiceTemplate source) {
            var record = Repositories.InvoiceTemplate.Find().FirstOrDefault(inv => inv.Id.Equals(source.Id));
            if(record == null) {
                throw new RecordNotFoundException("Invoice template");
            }

            Helper.Convert(source, record);
            return record;
        }
        #endregion

        #region ProcessDelete

        /// <summary>
        /// Template line items point at the template through ActionId, just as invoice line items
        /// point at their invoice, so they are registered for removal along with it.
        /// </summary>
        private void ProcessDeleteInvoiceTemplate(DeleteInvoiceTemplateRequest request, UnitOfWork uow) {
            var invoice = Repositories.InvoiceTemplate.Find().FirstOrDefault(it => it.Id.Equals(request.InvoiceTemplateId));
            if(invoice == null) {
                throw new RecordNotFoundException("Invoice not found");
            }

            ILineItemBusiness invoiceLineItemBusiness = ObjectFactory.Resolve<LineItemBusiness>();
            invoiceLineItemBusiness.ProcessDeleteLineItem(new DeleteLineItemRequest {
                    LineItemIds = Repositories.LineItemRepository.FindLineItem(new FindLineItemRequest {ActionId = invoice.Id})
                                              .Records.Select(li => li.Id).ToArray()
                }, uow);

            uow.RegisterRemoved(invoice, Repositories.InvoiceTemplate);
        }
        #endregion

        #region ProcessCreateInvoiceFromTemplate

        /// <summary>
        /// Builds an invoice from a template for a customer and vehicle. An unknown template
        /// registers nothing, and an unknown customer throws. The invoice takes the template memo,
        /// the customer's payment term (or Guid.Empty when there is none), today's date as both
        /// invoice date and due date, Open status and a generated number. Template lines are then
        /// copied in Sequence order, priced, used to adjust inventory, and finally summed into the
        /// header.
        /// </summary>
        private void ProcessCreateInvoiceFromTemplate(CreateInvoiceFromTemplateRequest request, UnitOfWork uow) {
            var repo = Repositories.InvoiceRepository;
            var lineItemRepo = Repositories.LineItemRepository;
            var invoiceTemplate = Repositories.InvoiceTemplate.Find().FirstOrDefault(t => t.Id.Equals(request.InvoiceTemplateId));
            if (invoiceTemplate != null) {
                var source = Invoice.CreateNew(TordeMex.InvoiceType.Invoice);
                var customer = Repositories.CustomerRepository.All().FirstOrDefault(c => c.Id.Equals(request.CustomerId));
                if (customer == null)
                    throw new RecordNotFoundException("Customer");
                source.InvoiceNumber = "<<Generated>>";
                source.CustomerId = request.CustomerId;
                source.InvoiceTo = request.CustomerId;
                source.VehicleId = request.VehicleId;
                
                source.Memo = invoiceTemplate.Memo;
                source.PaymentTermId = customer.PaymentTermId.GetValueOrDefault();
                source.DueDate = DateTime.Now;
                source.InvoiceDate = DateTime.Now;
                source.StatusId = (int)TordeMex.InvoiceStatus.Open;
                source.EnsureFieldValid();
                var newInvoice = CreateNewInvoice(source);
                uow.RegisterNew(newInvoice, repo);

                // create line items from the template line items.
                // updating inventory
                IList<LineItem> lineItems = lineItemRepo.Find().Where(l => l.ActionId.Equals(invoiceTemplate.Id)).OrderBy(l => l.Sequence)
                                                        .Convert<ILineItem, LineItem>();
                ILineItemBusiness lineItemBusiness = ObjectFactory.Resolve<LineItemBusiness>();
                // Each copy gets a new Id so the template's own rows stay as they are. It points
                // at the new invoice through source.Id, is retyped as an invoice line, and has its
                // tax amount set to null before pricing.
                lineItems.ToList().ForEach(l => {
                                               l.Id = Guid.NewGuid();
                                               l.ActionId = source.Id;
                                               l.LineItemType = (int) TordeMex.LineItemType.Invoice;
                                               l.TaxAmount = null; // clear!
                                           });
                // UpdateInventory is false here; stock is adjusted by UpdateProductInventories
                // below instead. The lines are registered before CalculateLineItems runs.
                lineItemBusiness.ProcessAddLineItem(new AddLineItemRequest {LineItems = lineItems.ToArray(), UpdateInventory = false},uow, new List<ILineItem>());
                
                var company = Repositories.CompanyRepository.GetCompany();
                // Line amounts are calculated with the company-wide tax rate.
                CalculationHelper.CalculateLineItems(lineItems, company.TaxRate);

                UpdateProductInventories(uow, lineItems.ToArray(), newInvoice);
                
                // Header totals are computed last, from the lines as calculated above.
                lineItemBusiness.CalculateInvoiceHeader(newInvoice, lineItems, uow);
            }
        }

        /// <summary>
        /// For each inventory record, every line for that product lowers both quantity on hand and
        /// quantity allocated by its quantity, with a null quantity counting as 0. Each line also
        /// logs one audit entry under both the inventory and the invoice. For example, lines of 2
        /// and 3 for a product with QoH 10 and QtyAllocated 5 leave 5 and 0. All fetched
        /// inventories are then sent to ProcessUpdateProductInventory in one call.
        /// </summary>
        private void UpdateProductInventories(UnitOfWork uow, LineItem[] lineItems, IInvoice invoice) {
            var inventories = GetInventories(lineItems);
            IAuditLogBusiness auditLogBusiness = ObjectFactory.Resolve<AuditLogBusiness>();
            foreach(var inventory in inventories) {
                var productLine = lineItems.Where(li => li.ProductId.GetValueOrDefault().Equals(inventory.Id));
                if(productLine.Any()) {
                    foreach (var lineItem in productLine) {
                        inventory.QoH -= lineItem.Quantity.GetValueOrDefault();
                        inventory.QtyAllocated -= lineItem.Quantity.GetValueOrDefault();
                        auditLogBusiness.AuditLog(AuditLog.CreateNewAuditLog(string.Format("Item invoiced {0} {1}. INV# {2}", lineItem.Quantity, lineItem.Unit, invoice.InvoiceNumber),
                            (int)TordeMex.AuditLogTopic.Inventory, inventory.Id, (int)TordeMex.AuditLogTopic.Invoice, invoice.Id), uow);
                    }
                }
            }
            ((IProductItemBusiness) ObjectFactory.Resolve<ProductItemBusiness>())
                .ProcessUpdateProductInventory(new UpdateProductInventoryRequest {
                    Products = inventories.ToArray()
                }, uow);
        }

        /// <summary>
        /// Only lines that have a product id contribute; lines without one are ignored.
        /// </summary>
        private IList<ProductInventoryItem> GetInventories(ILineItem[] lineItems) {
            return Repositories.ProductRepository.FindProductInventory(new FindProductInventoryRequest {
                ProductIds = lineItems.Where(li => li.ProductId.HasValue).Select(li => li.ProductId.GetValueOrDefault()).ToArray()
            }).Records.ToList();
        }
        #endregion

        #region DuplicateInvoice

        /// <summary>
        /// The fresh Id from Invoice.CreateNew is saved before Helper.Convert and restored after
        /// it, so the copy never keeps the source's Id. Paid amount, void flag and export date are
        /// reset, the number becomes &lt;&lt;Generated&gt;&gt;, and the status returns to Open. The
        /// invoice date becomes now, and the due date is recomputed from the copied payment term.
        /// </summary>
        private Invoice DuplicateInvoice(IInvoice invoice) {
            var duplInvoice = Invoice.CreateNew(TordeMex.InvoiceType.Invoice);
            var duplInvoiceId = duplInvoice.Id;
            Helper.Convert(invoice, duplInvoice);
            duplInvoice.Id = duplInvoiceId;
            duplInvoice.IsVoid = false;
            duplInvoice.ExportedDate = null;
            duplInvoice.PaidAmount = 0;
            duplInvoice.InvoiceNumber = "<<Generated>>";
            duplInvoice.StatusId = (int) TordeMex.InvoiceStatus.Open;
            duplInvoice.InvoiceDate = DateTime.Now;
            duplInvoice.DueDate = CalculateInvoiceDueDate(duplInvoice.InvoiceDate, duplInvoice.PaymentTermId);
            return duplInvoice;
        }

        /// <summary>
        /// Copies each line of the source invoice, restoring its own new Id in the same way
        /// DuplicateInvoice does and pointing it at the destination invoice. Returns null when the
        /// source has no lines.
        /// </summary>
        private LineItem[] DuplicateInvoiceLineItems(IInvoice source, IInvoice destination) {
            var lineItems = Repositories.LineItemRepository.Find().Where(x => x.ActionId == source.Id);
            if(lineItems.Any()) {
                var duplLineItems = new List<LineItem>();
                foreach(var lineItem in lineItems) {
                    var duplLineItem = LineItem.CreateNew();
                    var duplId = duplLineItem.Id;
                    Helper.Convert(lineItem, duplLineItem);
                    duplLineItem.Id = duplId;
                    duplLineItem.ActionId = destination.Id;
                    duplLineItems.Add(duplLineItem);
                }
                return duplLineItems.ToArray();
            }
            return null;
        }
        #endregion

        #region

        /// <summary>
        /// Maps a payment method id to the label used in audit text; an id without a case here
        /// yields an empty string.
        /// </summary>
        private String GetPaymentMethod(Int32 paymentMethodId) {
            String method = "";
            switch ((TordeMex.PaymentMethod)paymentMethodId) {
                case TordeMex.PaymentMethod.BankTransfer:
                    
                    method=  "Bank Transfer";
                    break;
                case TordeMex.PaymentMethod.Cash:
                    method = "Cash";
                    break;
                case TordeMex.PaymentMethod.Cheque:
                    method = "Cheque";
                    break;
                case TordeMex.PaymentMethod.CreditCard:
                    method ="Credit Card";
                    break;
                case TordeMex.PaymentMethod.DebitCard:
                    method = "Debit Card";
                    break;
                case TordeMex.PaymentMethod.DirectCredit:
                    method = "Direct Credit";
                    break;
                case TordeMex.PaymentMethod.Eftpos:
                    method = "Eftpos";
                    break;
            }
            return method;
        }

        /// <summary>
        /// Looks up the payee name for audit text among customers only; any other id gives an empty
        /// string.
        /// </summary>
        private String GetEntityName(Guid entityId) {
            var customer = Repositories.CustomerRepository.All().FirstOrDefault( x => x.Id == entityId);
            if (customer != null) {
                return customer.CustomerName;
            }
            return "";
        }

        #endregion

        #region Private Helper

        /// <summary>
        /// An empty or unknown payment term leaves the due date equal to the invoice date.
        /// Otherwise the term's DueId, cast to the payment-term type, and its DaysDue are passed to
        /// the CalculateDueDate extension.
        /// </summary>
        private DateTime CalculateInvoiceDueDate(DateTime invoiceDate, Guid paymentTermId) {
            if (paymentTermId == Guid.Empty) {
                return invoiceDate;
            }
            var paymentTerm = Repositories.PaymentTermRepository.All().FirstOrDefault(x => x.Id == paymentTermId);
            if(paymentTerm == null) {
                return invoiceDate;
            }
            return invoiceDate.CalculateDueDate((TordeMex.PaymentTermType) paymentTerm.DueId, paymentTerm.DaysDue);
        }

        #endregion
    }
}
