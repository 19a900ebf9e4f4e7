/*
 * Provides the quote and quote-template operations behind IQuoteBusiness. Find operations pass the
 * request to a repository and return the records, converting them to DTOs where needed. Each write
 * operation validates the session and opens a UnitOfWork on it. It then hands off to a private
 * Process method that registers new, changed or removed entities, and commits. Line items, photos
 * and work orders are handled by business objects resolved from ValroRen.ObjectFactory, which
 * register into the same unit of work passed to them. Line items belong to a quote, template or
 * work order through their ActionId, and copied photos belong to a work order through OwnerId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Calculation;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using Quote = Qualetec.DorlaBex.Service.Common.DTO.Quote;
using QuoteStatus = TordeMex.QuoteSatus;

namespace Qualetec.DorlaBex.Business
{
    /// <summary>
    /// Most members implement IQuoteBusiness explicitly, so callers reach them only through the
    /// interface; DuplicateQuote is the public exception.
    /// </summary>
    public class QuoteBusiness : IQuoteBusiness
    {
        #region IQuoteBusiness Members

        /// <summary>
        /// Every record from the repository query is converted to a DTO Quote. Unlike the summary
        /// and template searches, this response does not fill TotalRows.
        /// </summary>
        FindQuoteResponse IQuoteBusiness.FindQuote(FindQuoteRequest request)
        {
            var queryResult = Repositories.QuoteRepository.FindQuote(request);
            var dtoQuote = Helper.Convert<IQuote, Quote>(queryResult.Records);
            var response = new FindQuoteResponse
                {
                    Quotes = dtoQuote.ToArray()
                };
            response.Success = true;
            return response;

        }

        FindQuoteSummaryResponse IQuoteBusiness.FindQuoteSummary(FindQuoteSummaryRequest request)
        {
            // Summary records go into the response as returned by the repository, without DTO
            // conversion, together with the repository's total row count.
            var queryResult = Repositories.QuoteRepository.FindQuoteSummary(request);

            var response = new FindQuoteSummaryResponse() { Quotes = queryResult.Records.ToArray(), TotalRows = queryResult.TotalRows };
            response.Success = true;
            return response;

        }

        FindQuoteTemplateResponse IQuoteBusiness.FindQuoteTemplate(FindQuoteTemplateRequest request)
        {
            var queryResult = Repositories.QuoteTemplate.FindQuoteTemplate(request);
            // Template records are converted to DTOs, and TotalRows is carried over from the
            // query, presumably for paging.
            var dtoQuoteTemplate = Helper.Convert<IQuoteTemplate, Service.Common.DTO.QuoteTemplate>(queryResult.Records);
            var response = new FindQuoteTemplateResponse
            {
                QuoteTemplates = dtoQuoteTemplate.ToArray(),
                TotalRows = queryResult.TotalRows
            };
            response.Success = true;
            return response;

        }

        AddQuoteResponse IQuoteBusiness.AddQuote(AddQuoteRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            // Nothing is written until Commit. If validation in ProcessAddQuote throws, control
            // leaves the using block before Commit is reached.
            using (var uow = new UnitOfWork(session))
            {
                ProcessAddQuote(request, uow);
                uow.Commit();

                var response = new AddQuoteResponse();
                response.Success = true;
                return response;
            }

        }

        AddQuoteTemplateResponse IQuoteBusiness.AddQuoteTemplate(AddQuoteTemplateRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                ProcessAddQuoteTemplate(request, uow);
                // The unit of work is new, so the first registered item is the single template
                // that ProcessAddQuoteTemplate registers. Its QuoteNumber is already assigned at
                // this point, so the DTO returned below carries the real number.
                var newQuoteTemplate = uow.GetItems().FirstOrDefault() as IQuoteTemplate;
                uow.Commit();

                var response = new AddQuoteTemplateResponse();
                response.Success = true;
                response.QuoteTemplate = Helper.Convert<Service.Common.DTO.QuoteTemplate>(newQuoteTemplate);
                return response;
            }
        }


        CreateQuoteFromTemplateResponse IQuoteBusiness.CreateQuoteFromTemplate(CreateQuoteFromTemplateRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            // The customer and vehicle ids are checked for Guid.Empty before the template id is
            // validated and before any repository work. Each missing id throws
            // InvalidOperationException rather than returning a failed response.
            if (request.CustomerId == Guid.Empty)
            {
               throw new InvalidOperationException("Customer is required.");
            }

            if(request.VehicleId == Guid.Empty)
            {
                throw new InvalidOperationException("Vehicle is required.");
            }

            var lineItemTemplateValidator = new LineItemTemplateValidator();
            lineItemTemplateValidator.Validate(request.QuoteTemplateId);


            using (var uow = new UnitOfWork(session))
            {
                ProcessCreateQuoteFromTemplate(request, uow);
                // The unit of work also holds the line items registered by ProcessAddLineItem, so
                // the quote is picked out by type. If no template matched, nothing was registered,
                // newQuote is null, and reading its Id below throws.
                var newQuote = uow.GetItems().Where(q => typeof(IQuote).IsAssignableFrom(q.GetType())).FirstOrDefault() as IQuote;
                uow.Commit();

                var response = new CreateQuoteFromTemplateResponse();
                response.Success = true;
                response.QuoteId = newQuote.Id;
                return response;
            }

        }

        UpdateQuoteResponse IQuoteBusiness.UpdateQuote(UpdateQuoteRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // ProcessUpdateQuote throws RecordNotFoundException for an unknown quote id, so
                // Commit only runs for an existing quote.
                ProcessUpdateQuote(request, uow);
                uow.Commit();

                var response = new UpdateQuoteResponse();
                response.Success = true;
                return response;
            }
        }

        UpdateQuoteTempateResponse IQuoteBusiness.UpdateQuoteTemplate(UpdateQuoteTemplateRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // The template is registered as changed without first being loaded, so an unknown
                // id raises no not-found error here.
                ProcessUpdateTemplateQuote(request, uow);
                uow.Commit();

                var response = new UpdateQuoteTempateResponse();
                response.Success = true;
                return response;
            }
        }

        DeleteQuoteResponse IQuoteBusiness.DeleteQuote(DeleteQuoteRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Line items of the quote are registered for removal along with the quote itself,
                // so one Commit deletes both.
                ProcessDeleteQuote(request, uow);
                uow.Commit();

                var response = new DeleteQuoteResponse();
                response.Success = true;
                return response;
            }
        }

        DeleteQuoteTemplateResponse IQuoteBusiness.DeleteQuoteTemplate(DeleteQuoteTemplateRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Each id in the request is processed in turn. Ids that match no template are
                // skipped without error.
                ProcessDeleteQuoteTemplate(request, uow);
                uow.Commit();

                var response = new DeleteQuoteTemplateResponse();
                response.Success = true;
                return response;
            }
        }

        AcceptQuoteResponse IQuoteBusiness.AcceptQuote(AcceptQuoteRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // The line-item check runs before anything is registered. A quote without line
                // items gets a failed response and no exception, and the using block disposes the
                // unit of work without Commit. An unknown quote id usually ends here too, since no
                // line items point at it.
                if (!QuoteHasLineItems(request.QuoteId))
                {
                    var response = new AcceptQuoteResponse()
                    {
                        Message = "Quote cannot be accepted without line item.",
                        Success = false
                    };

                    return response;
                }

                // The conversion marks the quote accepted and registers the work order, its line
                // items and photos. It calls Commit on this same unit of work before returning,
                // and this call follows that one. For an unknown quote it returns null.
                var workOrder = ProcessConvertQuoteToWorkOrder(request, uow);

                uow.Commit();

                var response1 = new AcceptQuoteResponse();
                response1.WorkOrder = workOrder;
                response1.Success = true;
                return response1;
            }
        }

        RejectQuoteResponse IQuoteBusiness.RejectQuote(RejectQuoteRequest request)
        {
            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // The quote is loaded through the repository's Find rather than the unit of work,
                // then registered as changed once its status is set.
                var quote = Repositories.QuoteRepository.Find().FirstOrDefault(q => q.Id == request.QuoteId);
                if (quote != null)
                {
                    quote.StatusId = (int) QuoteStatus.Rejected;
                    uow.RegisterChanged(quote, Repositories.QuoteRepository);
                }
                else
                {
                    // This throws inside the using block, so Commit is never reached for a missing
                    // quote.
                    throw new RecordNotFoundException("Quote could not be found");
                }

                uow.Commit();

                // Conversion into a fresh DTO happens after Commit, so the returned quote already
                // shows the Rejected status.
                var qDto = new Quote();

                Helper.Convert<IQuote, IQuote>(quote, qDto);

                var response = new RejectQuoteResponse();
                response.Success = true;
                response.Quote = qDto;
                return response;
            }
        }

        public DuplicateQuoteResponse DuplicateQuote(DuplicateQuoteRequest request)
        {
            // An empty id is rejected before the session is validated or any repository is read.
            if (request.QuoteId == Guid.Empty)
            {
                throw new ArgumentException("QuoteId");
            }


            IApplicationSession session = null;

            // Validate the application session.
            SessionHelper.ValidateSession(request, out session);

            // The source quote is looked up outside the unit of work. A missing quote gives a
            // failed response instead of an exception.
            var quote = Repositories.QuoteRepository.Find().FirstOrDefault(x => x.Id == request.QuoteId);

            if (quote == null)
            {
                var response = new DuplicateQuoteResponse();
                response.Success = false;
                response.Message = "Nothing to duplicate";
                return response;
            }
                
            // Both the copy and its line items are built before the unit of work opens. The line
            // items already point at destination.Id, so they attach to the new quote on commit.
            var destination = DuplicateQuote(quote);
            var lineItems = DuplicateQuoteLineItems(quote, destination);

            using (var uow = new UnitOfWork(session))
            {
                // ProcessAddQuote validates the copy and replaces the "<<Generated>>" number with
                // the repository's next number on the domain object it registers. The destination
                // DTO returned below keeps the placeholder text.
                ProcessAddQuote(new AddQuoteRequest() {Quote = destination}, uow);
                // DuplicateQuoteLineItems returns null, not an empty array, when the source quote
                // has no line items.
                if (lineItems != null)
                {
                    var lineItemBusiness = ((ILineItemBusiness) ValroRen.ObjectFactory.Resolve<LineItemBusiness>());
                    
                    lineItemBusiness.ProcessAddLineItem(new AddLineItemRequest() {LineItems = lineItems},uow,new List<ILineItem> ());
                }
                uow.Commit();
            }

            var response1 = new DuplicateQuoteResponse();
            response1.Success = true;
            response1.Quote = destination;
            return response1;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validation throws before anything is registered, so an invalid quote leaves the unit of
        /// work untouched.
        /// </summary>
        private void ProcessAddQuote(AddQuoteRequest request, UnitOfWork uow)
        {
            var quoteRepository = Repositories.QuoteRepository;

            // Validate before saving data.
            ValidationHelper.EnsureFieldValid(request.Quote);

            var quote = CreateNewQuote(request.Quote);

            uow.RegisterNew(quote, quoteRepository);
        }

        private void ProcessAddQuoteTemplate(AddQuoteTemplateRequest request, UnitOfWork uow)
        {
            var templateRepository = Repositories.QuoteTemplate;

            // Validate before saving data.
            ValidationHelper.EnsureFieldValid(request.QuoteTemplate);

            // CreateNewQuoteTemplate assigns a number from the template repository when none is
            // supplied, so templates and quotes number separately.
            var quoteTemplate = CreateNewQuoteTemplate(request.QuoteTemplate);

            uow.RegisterNew(quoteTemplate, templateRepository);
        }

        private void ProcessCreateQuoteFromTemplate(CreateQuoteFromTemplateRequest request, UnitOfWork uow)
        {
            var quoteRepository = Repositories.QuoteRepository;
            var lineItemRepository = Repositories.LineItemRepository;
            // A template id that matches no template makes this whole method do nothing, with no
            // exception.
            var quoteTemplate = Repositories.QuoteTemplate.Find().FirstOrDefault(t => t.Id.Equals(request.QuoteTemplateId));

            if (quoteTemplate != null)
            {
                var newQuote = Quote.CreateNew();
                var customer = Repositories.CustomerRepository.All().FirstOrDefault(c => c.Id.Equals(request.CustomerId));
                if (customer == null)
                {
                    throw new RecordNotFoundException("Customer could not be found");
                }

                // The request's fields are copied onto the new quote. QuoteTo is then set from the
                // CustomerId that copy produced, so the quote is addressed to the same customer.
                Helper.Convert(request, newQuote);
                newQuote.QuoteTo = newQuote.CustomerId;
                newQuote.Memo = quoteTemplate.Memo;
                // A customer without a payment term gets the default value of the term id's type.
                newQuote.PaymentTermId = customer.PaymentTermId.GetValueOrDefault();
                // Delivery, expiry and quote dates all start as the current local time, and the
                // memo comes from the template.
                newQuote.DeliveryDate = DateTime.Now;
                newQuote.ExpiryDate = DateTime.Now;
                newQuote.QuoteDate = DateTime.Now;
                newQuote.StatusId = 1;


                // Validate before saving data.
                ValidationHelper.EnsureFieldValid(newQuote);

                // CreateNewQuote copies newQuote into a domain object and registers it. The line
                // items below take their ActionId from newQuote.Id, so they link to the registered
                // quote through the Id copied into it.
                var quote = CreateNewQuote(newQuote);

                uow.RegisterNew(quote, quoteRepository);

                // A template's line items are those whose ActionId is the template id, taken in
                // Sequence order so the copies keep the template's ordering.
                var lineItemsToCopy =
                    Helper.Convert<ILineItem, Service.Common.DTO.LineItem>(lineItemRepository.Find().Where(
                        l => l.ActionId.Equals(quoteTemplate.Id)).OrderBy(l => l.Sequence));
                
                var lineItemBusiness =((ILineItemBusiness) ValroRen.ObjectFactory.Resolve<LineItemBusiness>());
                lineItemsToCopy.ToList().ForEach(l =>
                                                     {
                                                         // A fresh Id keeps the copy from colliding with the
                                                         // template's own row. ActionId re-points it at the
                                                         // new quote, and LineItemType becomes 1 where
                                                         // work-order copies use 2. TaxAmount is cleared
                                                         // before CalculationHelper runs below.
                                                         l.Id = Guid.NewGuid();
                                                         l.ActionId = newQuote.Id;
                                                         l.LineItemType = 1;
                                                         l.TaxAmount = null;
                                                     });
                // ProcessAddLineItem registers into the same unit of work, so the quote and its
                // line items are committed together by the caller.
                lineItemBusiness.ProcessAddLineItem(
                    new AddLineItemRequest()
                        {
                            LineItems = lineItemsToCopy.ToArray()
                        }, uow, new List<ILineItem>());

                var company = Repositories.CompanyRepository.GetCompany();
               
                // Line totals are computed with the company's tax rate. CalculateQuoteHeader is
                // then given the registered domain quote and these same line items.
                CalculationHelper.CalculateLineItems(lineItemsToCopy, company.TaxRate);
                lineItemBusiness.CalculateQuoteHeader(quote, lineItemsToCopy);
            }
        }

        /// <summary>
        /// The DTO is copied onto a new domain object. The number is drawn from the repository only
        /// when the incoming QuoteNumber is blank, whitespace or the literal
        /// "&lt;&lt;Generated&gt;&gt;"; any other supplied number is kept. For example,
        /// DuplicateQuote sets "&lt;&lt;Generated&gt;&gt;", so a duplicate always gets the next
        /// number.
        /// </summary>
        private IQuote CreateNewQuote(Quote source)
        {
            var newQuote = new Qualetec.DorlaBex.Domain.DomainObjects.Quote();
            Helper.Convert(source, newQuote);

            // Setup identity.
            if (string.IsNullOrWhiteSpace(newQuote.QuoteNumber) ||
                newQuote.QuoteNumber.Equals("<<Generated>>"))
            {
                newQuote.QuoteNumber = Repositories.QuoteRepository.NextNumber();
            }

            return newQuote;
        }
        /// <summary>
        /// This works the same way as CreateNewQuote, but for templates, drawing numbers from the
        /// template repository.
        /// </summary>
        private Qualetec.DorlaBex.Model.IQuoteTemplate CreateNewQuoteTemplate(Service.Common.DTO.QuoteTemplate source)
        {
            var newQuoteTemplate = new Qualetec.DorlaBex.Domain.DomainObjects.QuoteTemplate();
            Helper.Convert(source, newQuoteTemplate);

            // Setup identity.
            if (string.IsNullOrWhiteSpace(newQuoteTemplate.QuoteNumber) ||
                newQuoteTemplate.QuoteNumber.Equals("<<Generated>>"))
            {
                newQuoteTemplate.QuoteNumber = Repositories.QuoteTemplate.NextNumber();
            }

            return newQuoteTemplate;
        }

        private void ProcessUpdateQuote(UpdateQuoteRequest request, UnitOfWork uow)
        {
            var quoteRepository = Repositories.QuoteRepository;

            // Validate before saving data.
            ValidationHelper.EnsureFieldValid(request.Quote);

            // The existing quote is loaded and the DTO's fields are copied over it, so the
            // registered entity is the repository's own instance.
            var quote = GetQuoteToUpdate(request.Quote);

            uow.RegisterChanged(quote, quoteRepository);
        }

        private void ProcessUpdateTemplateQuote(UpdateQuoteTemplateRequest request, UnitOfWork uow)
        {
            var quoteRepository = Repositories.QuoteTemplate;

            // Validate before saving data.
            ValidationHelper.EnsureFieldValid(request.QuoteTemplate);

            var quote = GetQuoteTemplateToUpdate(request.QuoteTemplate);

            uow.RegisterChanged(quote, quoteRepository);
        }

        /// <summary>
        /// RecordNotFoundException stops the update for an unknown id before anything is
        /// registered.
        /// </summary>
        private IQuote GetQuoteToUpdate(Quote source)
        {
            var result =
                Repositories.QuoteRepository.Find().FirstOrDefault(
                    q => q.Id.Equals(source.Id));

            if (result == null)
            {
                throw new RecordNotFoundException("Quote could not be found");
            }

            Helper.Convert(source, result);
            return result;
        }
        /// <summary>
        /// Unlike GetQuoteToUpdate, this builds a new domain object from the DTO without reading
        /// the repository, so there is no existence check.
        /// </summary>
        private Qualetec.DorlaBex.Model.IQuoteTemplate GetQuoteTemplateToUpdate(Service.Common.DTO.QuoteTemplate source)
        {
            var result = new Qualetec.DorlaBex.Domain.DomainObjects.QuoteTemplate();
            Helper.Convert(source, result);
            return result;
        }

        private void ProcessDeleteQuote(DeleteQuoteRequest request, UnitOfWork uow)
        {

            // The quote is found through the FindQuote query filtered by QuoteId, and only its
            // first record is used.
            var found = Repositories.QuoteRepository.FindQuote(new FindQuoteRequest() {QuoteId = request.QuoteId}).Records.FirstOrDefault();
            if (found == null)
            {
                throw new RecordNotFoundException("Quote not found");
            }

            // A quote with status 3 cannot be deleted, as the thrown message states, and nothing
            // has been registered yet at this point.
            if(found.StatusId == 3)
            {
                throw new InvalidOperationException("Accepted quote cannot be deleted.");
            }

            var businessItem = (ILineItemBusiness) ValroRen.ObjectFactory.Resolve<LineItemBusiness>();
            
            
           // All line items whose ActionId is the quote's id are registered for removal before the
           // quote itself. With no line items, an empty id array is passed.
           businessItem.ProcessDeleteLineItem(
                new DeleteLineItemRequest()
                    {
                        LineItemIds = Repositories.LineItemRepository.Find().Where(l => l.ActionId.Equals(found.Id)).Select(l => l.Id).ToArray()
                    },uow);
            
            uow.RegisterRemoved(found, Repositories.QuoteRepository);
        }

        private void ProcessDeleteQuoteTemplate(DeleteQuoteTemplateRequest request, UnitOfWork uow)
        {
            // A null QuoteTemplateIds makes ToList throw ArgumentNullException.
            request.QuoteTemplateIds.ToList().ForEach(id =>
            {
                // Each template is looked up separately, and its line items are found through
                // ActionId, the same link quotes use.
                var record = Repositories.QuoteTemplate.Find().FirstOrDefault(q => q.Id.Equals(id));
                if (record != null)
                {
                    var businessItem = (ILineItemBusiness)ValroRen.ObjectFactory.Resolve<LineItemBusiness>();


                    businessItem.ProcessDeleteLineItem(
                        new DeleteLineItemRequest()
                        {
                            LineItemIds = Repositories.LineItemRepository.Find().Where(l => l.ActionId.Equals(record.Id)).Select(li => li.Id).ToArray()
                        }, uow);

                    uow.RegisterRemoved(record, Repositories.QuoteTemplate);
                }
            });


        }

        /// <summary>
        /// Marks the quote accepted and builds a work order from it, copying the quote's line items
        /// and photos with new ids. It registers everything in the unit of work and commits. The
        /// line items and photos are created before the work order is registered, using the Id that
        /// WorkOrder.CreateNew assigned.
        /// </summary>
        private Service.Common.DTO.WorkOrder ProcessConvertQuoteToWorkOrder(AcceptQuoteRequest request, UnitOfWork uow)
        {
            Service.Common.DTO.WorkOrder workOrder = null;

            var item = Repositories.QuoteRepository.Find().FirstOrDefault(q => q.Id.Equals(request.QuoteId));

            // An unknown quote id registers nothing and returns null.
            if (item != null)
            {
                item.StatusId = (int) QuoteStatus.Accepted;
                uow.RegisterChanged(item, Repositories.QuoteRepository);

                workOrder = Service.Common.DTO.WorkOrder.CreateNew();

                ConvertQuoteToWorkOrder(item, workOrder);

                // Each copy keeps a RelatedLineItemId pointing back at its quote line item.
                var lineItemsForWorkOrder = CopyQuoteLineItemsToWorkOrders(item, workOrder);
                
                var lineItemBusiness = ((ILineItemBusiness) ValroRen.ObjectFactory.Resolve<LineItemBusiness>());

                lineItemBusiness.ProcessAddLineItem(
                    new AddLineItemRequest
                        {
                            LineItems = lineItemsForWorkOrder
                        },uow,new List<ILineItem>());

                // Photos are registered through the document business into the same unit of work,
                // with OwnerId set to the new work order.
                var photos = CopyPhotosToWorkOrder(item, workOrder);
                var documentBusiness = ((IDocumentBusiness) ValroRen.ObjectFactory.Resolve<DocumentBusiness>());
                

                documentBusiness.ProcessAddPhoto(new SavePhotoRequest() { Photos = photos },uow,new List<IDocument>());

                var company = Repositories.CompanyRepository.GetCompany();


                // Totals are computed from the copied lines with the company's tax rate before the
                // work order is registered below.
                CalculationHelper.CalculateLineItems(lineItemsForWorkOrder, company.TaxRate);
                lineItemBusiness.CalculateWorkOrderHeader(workOrder, lineItemsForWorkOrder);

                var workorderBusiness = ((IWorkOrderBusiness) ValroRen.ObjectFactory.Resolve<WorkOrderBusiness>());
                workorderBusiness.ProcessAddWorkOrder(
                    new AddWorkOrderRequest()
                        {
                            WorkOrder = workOrder
                        }, uow);

                // This commits the caller's unit of work. AcceptQuote calls Commit again
                // afterwards.
                uow.Commit();
            }

            return workOrder;
        }

        private Service.Common.DTO.LineItem[] CopyQuoteLineItemsToWorkOrders(IQuote quote, Service.Common.DTO.WorkOrder workOrder)
        {
            // Lines are read in Sequence order so the work order keeps the quote's ordering.
            var lineItemRecords = Repositories.LineItemRepository.Find().Where(l => l.ActionId.Equals(quote.Id)).OrderBy(x=>x.Sequence);

            List<Service.Common.DTO.LineItem> list = new List<Service.Common.DTO.LineItem>();
            Service.Common.DTO.LineItem record = null;
            foreach (var lineItem in lineItemRecords)
            {
                record = new Service.Common.DTO.LineItem();
                Helper.Convert(lineItem, record);
                // Each copy gets a new Id and is re-pointed at the work order. Its
                // RelatedLineItemId keeps the source line's id, LineItemType becomes 2, and
                // TaxAmount is cleared for recalculation.
                record.Id = Guid.NewGuid();
                record.ActionId = workOrder.Id;
                record.RelatedLineItemId = lineItem.Id;
                record.LineItemType = 2;
                record.TaxAmount = null;
                list.Add(record);
                record = null;
            }
            return list.ToArray();
        }

        private Service.Common.DTO.Document[] CopyPhotosToWorkOrder(IQuote quote, Service.Common.DTO.WorkOrder workOrder)
        {
            // Photos are matched by OwnerId, and each copy gets its own Id, so the quote keeps its
            // original photos.
            var photoRecords = Repositories.Photo.All().Where(l => l.OwnerId.Equals(quote.Id));

            List<Service.Common.DTO.Document> list = new List<Service.Common.DTO.Document>();
            Service.Common.DTO.Document record = null;
            foreach (var photo in photoRecords)
            {
                record = new Service.Common.DTO.Document();
                Helper.Convert(photo, record);
                record.Id = Guid.NewGuid();
                record.OwnerId = workOrder.Id;
                list.Add(record);
                record = null;
            }
            return list.ToArray();
        }

        private void ConvertQuoteToWorkOrder(IQuote quote, IWorkOrder workOrder)
        {
            // A quote without a contact gives the work order the default value of ContactId's
            // type. The quote's delivery date becomes the due date, and QuoteTo becomes InvoiceTo.
            workOrder.ContactId = quote.ContactId.GetValueOrDefault();
            workOrder.CustomerId = quote.CustomerId;
            workOrder.DueDate = quote.DeliveryDate;
            workOrder.InvoiceTo = quote.QuoteTo;
            workOrder.InsuranceClaimNumber = quote.InsurancePolicyNumber;
            workOrder.Memo = quote.Memo;
            workOrder.PaymentTermId = quote.PaymentTermId;
            workOrder.Reference = quote.Reference;
            // The status is set to 2 directly. The number is left as the "<<Generated>>"
            // placeholder, the same text CreateNewQuote treats as a request for the next number.
            workOrder.StatusId = 2;
            workOrder.Subtotal = quote.Subtotal;
            workOrder.TaxTotal = quote.TaxTotal;
            workOrder.VehicleId = quote.VehicleId;
            workOrder.WorkOrderDate = DateTime.Now;
            workOrder.WorkOrderNumber = "<<Generated>>";
        }

        /// <summary>
        /// Returns true when any line item's ActionId equals the given quote id.
        /// </summary>
        private bool QuoteHasLineItems(Guid quoteId)
        {
            var items = Repositories.LineItemRepository.Find();
            var result =
                items.Where(l => l.ActionId.Equals(quoteId)).Any();

            return result;
        }

        /// <summary>
        /// Helper.Convert copies every field of the source, including its Id. The fresh Id from
        /// CreateNew is therefore saved first and restored after the copy. The number is reset to
        /// the placeholder, and the status is reset to Open.
        /// </summary>
        private Service.Common.DTO.Quote DuplicateQuote(IQuote quote)
        {
            var destination = Service.Common.DTO.Quote.CreateNew();
            var id = destination.Id;

            Helper.Convert(quote, destination);
            destination.Id = id;
            destination.QuoteNumber = "<<Generated>>";
            destination.StatusId = (int)QuoteStatus.Open;

            return destination;
        }

        /// <summary>
        /// Copies the source quote's line items onto the destination quote, giving each copy its
        /// own fresh Id in the same save-and-restore way. Unlike the template and work-order
        /// copies, these keep their LineItemType and TaxAmount and are not ordered by Sequence.
        /// Returns null when the source has no line items.
        /// </summary>
        private Service.Common.DTO.LineItem[] DuplicateQuoteLineItems(IQuote source, IQuote destination)
        {
            var items = Repositories.LineItemRepository.Find().Where(x=>x.ActionId==source.Id);
            if(items.Any())
            {
                var records = new List<Service.Common.DTO.LineItem>();
                foreach (var i in items)
                {
                    var item = Service.Common.DTO.LineItem.CreateNew();
                    var id = item.Id;
                    Helper.Convert(i, item);
                    item.Id = id;
                    item.ActionId = destination.Id;
                    records.Add(item);
                }

                return records.ToArray();
            }

            return null;
        }
        #endregion

    }
}
