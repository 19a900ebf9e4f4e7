/*
 * Handles customer queries and changes. Read operations call the customer repository and wrap what
 * it returns in success responses. Write operations check the session, stage their changes in one
 * UnitOfWork and commit once. After the commit, each customer's primary contact is re-saved
 * through the contact business service. Imports run AddCustomer or UpdateCustomer once per record,
 * so each row commits on its own before its contact and note are added. Merging moves contacts,
 * notes, vehicles, quotes, work orders, invoices and payments from one customer to another, then
 * removes the source customer in the same commit. Finance summaries group unpaid invoice amounts
 * into five aging buckets and total non-void invoices over four periods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.Validation;
using ValroRen;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.ServiceManager;
using ContactType = TordeMex.EntityType;
using DateFilterType = TordeMex.InvoiceFilterDate;

namespace Qualetec.DorlaBex.Business
{
    public class CustomerBusiness : ICustomerBusiness
    {
        /// <summary>
        /// A new customer whose code is blank, or equal to this marker in any letter case (for
        /// example "&lt;&lt;generated&gt;&gt;"), gets its code from the repository's NextNumber in
        /// CreateNewCustomer instead of the supplied value.
        /// </summary>
        private const string GENERATED_CODE = "<<Generated>>";

        FindCustomerResponse ICustomerBusiness.FindCustomer(FindCustomerRequest request)
        {
            // The repository applies the request's filters. Its model records are converted to
            // service DTOs before they leave this layer, and TotalRows is passed through next to
            // them.
            var records = Repository.Loader.Repositories.CustomerRepository.FindCustomer(request);
            return new FindCustomerResponse
            {
                Success = true,
                Customers = Service.Common.Helper.Convert<Model.ICustomer, Service.Common.DTO.Customer>(records.Records).ToArray(),
                TotalRows = records.TotalRows
            };

        }
        FindCustomerSummaryResponse ICustomerBusiness.FindCustomerSummary(FindCustomerSummaryRequest request)
        {
            // Summary records are already in their response shape, so unlike FindCustomer they are
            // only copied into an array, with no conversion.
            var records = Repository.Loader.Repositories.CustomerRepository.FindCustomerSummary(request);
            return new FindCustomerSummaryResponse
            {
                Success = true,
                Customers = records.Records.ToArray(),
                TotalRows = records.TotalRows
            };

        }
        
        FindEntitySummaryNameResponse ICustomerBusiness.FindEntitySummaryName(FindEntitySummaryNameRequest request)
        {
            // Names come from the customer repository's summary-name query, and no total row count
            // is returned with them.
            var records = Repository.Loader.Repositories.CustomerRepository.FindCustomerSummaryName(request);
            return new FindEntitySummaryNameResponse
            {
                Success = true,
                EntityNames = records.Records.ToArray()
            };

        }
        FindFinanceSummaryResponse ICustomerBusiness.FindFinanceSummary(FindFinanceSummaryRequest request)
        {
            // Every figure is computed by BuildFinanceSummary, which runs several invoice queries
            // for the one entity.
            var record = this.BuildFinanceSummary(request);
            return new FindFinanceSummaryResponse
            {
                Success = true,
                FinanceSummary = record
            };
        }

        AddCustomerResponse ICustomerBusiness.AddCustomer(AddCustomerRequest request)
        {
            IApplicationSession session;
            // The session found here is used twice: it scopes the unit of work, and it is passed
            // to SavePrimaryContact, which forwards its Id to the contact service.
            SessionHelper.ValidateSession(request, out session);
            using (UnitOfWork uow = new UnitOfWork(session))
            {
                var repository = Repository.Loader.Repositories.CustomerRepository;
                var validator = new CustomerValidation();
                List<Model.ICustomer> customers = new List<Model.ICustomer>();
                foreach (var customer in request.Customers)
                {
                    // The caller must assign the Id before adding. SavePrimaryContact later uses
                    // the request's Id to find the customer's contact link. Throwing here, inside
                    // the loop, also stops the whole batch before Commit.
                    if (customer.Id.Equals(Guid.Empty))
                    {
                        throw new InvalidOperationException("Id");
                    }
                    // Field-level checks run before the customer validator. If either throws,
                    // Commit is never reached, so no customer in the batch is written.
                    ValidationHelper.EnsureFieldValid(customer);
                    validator.Validate(customer);

                    var newCustomer = this.CreateNewCustomer(customer);
                    // This only registers the insert; nothing is stored until Commit below.
                    uow.RegisterNew(newCustomer, repository);
                    customers.Add(newCustomer);
                }
                // All customers in the request are written by this single commit.
                uow.Commit();
                // Primary contacts are handled after the commit and outside the unit of work. The
                // request DTOs are used rather than the domain objects, so each customer's
                // PrimaryContactId comes from what the caller sent.
                this.SavePrimaryContact(request.Customers.ToList(), session);

                // The domain objects are converted back, so the response carries any CustomerCode
                // generated by CreateNewCustomer.
                return new AddCustomerResponse
                {
                    Success = true,
                    AddedCustomers = customers.ConvertCustomers().ToArray()
                };
            }
        }

        UpdateCustomerResponse ICustomerBusiness.UpdateCustomer(UpdateCustomerRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (UnitOfWork uow = new UnitOfWork(session))
            {
                var repository = Repository.Loader.Repositories.CustomerRepository;
                var validator = new UpdateCustomerValidation();
                List<Model.ICustomer> customers = new List<Model.ICustomer>();
                foreach (var customer in request.Customers)
                {
                    // Unlike AddCustomer, there is no empty-Id check here. GetCustomerToUpdate
                    // looks each customer up by Id and throws when none is found.
                    ValidationHelper.EnsureFieldValid(customer);
                    validator.Validate(customer);

                    // The stored record is loaded and overwritten with the request's values, then
                    // registered as changed. Every customer in the batch therefore has to exist
                    // already.
                    var newCustomer = this.GetCustomerToUpdate(customer);
                    uow.RegisterChanged(newCustomer, repository);
                    customers.Add(newCustomer);
                }
                // As in AddCustomer, one commit covers the batch, and primary contacts are
                // re-saved only after it succeeds.
                uow.Commit();
                this.SavePrimaryContact(request.Customers.ToList(), session);

                return new UpdateCustomerResponse
                {
                    Success = true,
                    UpdatedCustomers = customers.ConvertCustomers().ToArray()
                };
            }
        }  

        DeleteCustomerResponse ICustomerBusiness.DeleteCustomer(DeleteCustomerRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (UnitOfWork uow = new UnitOfWork(session))
            {
                // The customer is looked up through the same FindCustomer query used for searches.
                // A missing customer throws before anything is registered.
                var record = Repository.Loader.Repositories.CustomerRepository.FindCustomer(new FindCustomerRequest() { CustomerId = request.CustomerId }).Records.FirstOrDefault();
                if (record == null)
                {
                    throw new ArgumentException("Record not found");
                }
                // Deletion is refused if any vehicle, quote, work order, invoice or payment
                // references the customer. This comes back as an unsuccessful response, not an
                // exception, and the unit of work is disposed without a commit.
                if (!this.IsOkToDeleteCustomer(request.CustomerId))
                {
                    return new DeleteCustomerResponse() 
                    {
                        Message = "Customer cannot be deleted as this customer has one or more transactions. Alternatively make this customer as invactive",
                        Success = false
                    };
                }

                // The contact links are registered for removal before the customer, in the same
                // unit of work, so both removals are written by one Commit.
                this.RemoveCustomerContact(uow, request.CustomerId);
                uow.RegisterRemoved(record, Repository.Loader.Repositories.CustomerRepository);
                uow.Commit();

                return new DeleteCustomerResponse
                {
                    Success = true
                };
            }
        }
        FindOutStandingTransactionResponse ICustomerBusiness.FindOutStandingTransaction(FindOutStandingTransactionRequest request)
        {
            // A null array means no customer filter, so the summary query covers every active,
            // non-cash-sales customer.
            Guid[] customerIds = null;
            if (request.EntityId.HasValue)
                customerIds = new Guid[] { request.EntityId.Value };

            var record = Repository.Loader.Repositories.CustomerRepository.FindCustomerSummary(new FindCustomerSummaryRequest() { IncludeCashSalesCustomer = false, IncludeInActive = false, CustomerIds = customerIds}).Records;
            // The balance pre-filter applies only when no single customer was requested.
            // Math.Round uses banker's rounding to a whole number. A balance of 0.4 or 0.5 rounds
            // to 0 and is dropped, while 0.6 rounds to 1 and is kept.
            if (customerIds == null && request.OutstandingOnly)
                record = record.Where(c => Math.Round(c.Balance) > 0);
            // BuildFinanceSummary runs once per remaining customer, each call making several
            // invoice queries, and only when ToArray enumerates the query. A customer is kept only
            // if at least one of the five aging buckets is positive. Only the bucket amounts are
            // copied, not the period totals.
            var results = from q in record
                          let financeSummary = this.BuildFinanceSummary(new FindFinanceSummaryRequest() { EntityId = q.Id, Month = request.Month, Year = request.Year})
                          where (financeSummary.BalanceDueLevel1 > 0 || financeSummary.BalanceDueLevel2 > 0 || financeSummary.BalanceDueLevel3 > 0 ||
                          financeSummary.BalanceDueLevel4 > 0 ||financeSummary.BalanceDueLevel5 > 0)
                          select new FinanceSummary { EntityId = q.Id, EntityName = q.CustomerName, BalanceDueLevel1 = financeSummary.BalanceDueLevel1,
                              BalanceDueLevel2 = financeSummary.BalanceDueLevel2, BalanceDueLevel3 = financeSummary.BalanceDueLevel3, 
                              BalanceDueLevel4 = financeSummary.BalanceDueLevel4,BalanceDueLevel5 = financeSummary.BalanceDueLevel5
                          };
            return new FindOutStandingTransactionResponse
            {
                Success = true,
                OutstandingTransactions = results.ToArray()
            };
        }

        ImportCustomerResponse ICustomerBusiness.ImportCustomer(Service.Common.Request.ImportCustomerRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            // An import with no records is rejected before any repository is touched.
            if (request.CustomerRecords == null || !request.CustomerRecords.Any())
            {
                throw new ArgumentException("CustomerRecords");
            }

            var customerRepository = Repository.Loader.Repositories.CustomerRepository;
            var creditHolds = Repository.Loader.Repositories.PreferenceRepository.Find().Where(x => x.PreferenceType == 4).FirstOrDefault();
            var preferences = Repository.Loader.Repositories.PreferenceRepository.Find();
            var preferenceValues = Repository.Loader.Repositories.PreferenceValueRepository.Find();
            // Preference definitions are joined to their values and narrowed to one preference
            // type. The defaults for a new customer's credit hold and payment term are later
            // picked from this set by description.
            var joinedPreferencesAndValues = preferences.Join(preferenceValues,
                pt => pt.Id,
                pv => pv.PreferenceId,
                (pt, pv) => new { PreferenceType = pt, PreferenceValue = pv }).Where(x => x.PreferenceType.PreferenceType == 4);
            foreach (var customerRecord in request.CustomerRecords)
            {
                // The name match ignores case and uses the invariant culture. Each new customer is
                // committed before the next record is read. A name repeated later in the same
                // import therefore matches the customer just added.
                if (customerRepository.All().Any(x => x.CustomerName.Equals(customerRecord.CustomerName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // When this flag is false, a customer whose name already exists is skipped
                    // without any change or message.
                    if (request.UpdateExistingDate)
                    {
                        // If several stored customers share the name in different letter cases,
                        // First takes one of them and only that one is updated.
                        Customer existing = customerRepository.All().First(x => x.CustomerName.Equals(customerRecord.CustomerName, StringComparison.InvariantCultureIgnoreCase)).ConvertCustomer();

                        // Email, IsCompany and Website are always overwritten, even with blank
                        // values. Phone, fax and address fields are replaced only when the import
                        // gives a non-blank value.
                        existing.Email = customerRecord.Email;
                        if (!string.IsNullOrWhiteSpace(customerRecord.FaxNumber))
                            existing.Fax = new ComplextType.Phone { Number = customerRecord.FaxNumber };
                        existing.IsCompany = customerRecord.IsCompany;
                        if (!string.IsNullOrWhiteSpace(customerRecord.MobileNumber))
                            existing.Mobile = new ComplextType.Phone { Number = customerRecord.MobileNumber };
                        if (!string.IsNullOrWhiteSpace(customerRecord.PhoneNumber))
                            existing.PhoneWork = new ComplextType.Phone { Number = customerRecord.PhoneNumber };
                        if (!string.IsNullOrWhiteSpace(customerRecord.PhysicalAddressLine1))
                            existing.PhysicalAddress = new ComplextType.Address
                                {
                                    Street = customerRecord.PhysicalAddressLine1,
                                    Suburb = customerRecord.PhysicalAddressLine2,
                                    City = customerRecord.PhysicalAddressLine3,
                                    Postcode = customerRecord.PhysicalAddressLine4
                                };
                        if (!string.IsNullOrWhiteSpace(customerRecord.PostalAddressLine1))
                            existing.PostalAddress = new ComplextType.Address
                                {
                                    Street = customerRecord.PostalAddressLine1,
                                    Suburb = customerRecord.PostalAddressLine2,
                                    City = customerRecord.PostalAddressLine3,
                                    Postcode = customerRecord.PostalAddressLine4
                                };
                        // Calling through the interface runs UpdateCustomer's full validation, its
                        // own unit of work and its commit for this one customer.
                        existing.Website = customerRecord.Website;
                        ((ICustomerBusiness)this).UpdateCustomer(new UpdateCustomerRequest() { Customers = new Customer[] { existing }, SessionId = request.SessionId });
                    }
                }
                else
                {
                    var newCustomer = Customer.CreateNew() as Customer;
                    // The import's code is passed as given. A blank or marker code is replaced
                    // with the next number inside CreateNewCustomer.
                    newCustomer.CustomerCode = customerRecord.CustomerCode;
                    newCustomer.CustomerName = customerRecord.CustomerName;
                    newCustomer.Email = customerRecord.Email;
                    if (!string.IsNullOrWhiteSpace(customerRecord.FaxNumber))
                        newCustomer.Fax = new ComplextType.Phone { Number = customerRecord.FaxNumber };
                    newCustomer.IsCompany = customerRecord.IsCompany;
                    if (!string.IsNullOrWhiteSpace(customerRecord.MobileNumber))
                        newCustomer.Mobile = new ComplextType.Phone { Number = customerRecord.MobileNumber };
                    if (!string.IsNullOrWhiteSpace(customerRecord.PhoneNumber))
                        newCustomer.PhoneWork = new ComplextType.Phone { Number = customerRecord.PhoneNumber };
                    if (!string.IsNullOrWhiteSpace(customerRecord.PhysicalAddressLine1))
                        newCustomer.PhysicalAddress = new ComplextType.Address
                        {
                            Street = customerRecord.PhysicalAddressLine1,
                            Suburb = customerRecord.PhysicalAddressLine2,
                            City = customerRecord.PhysicalAddressLine3,
                            Postcode = customerRecord.PhysicalAddressLine4
                        };
                    if (!string.IsNullOrWhiteSpace(customerRecord.PostalAddressLine1))
                        newCustomer.PostalAddress = new ComplextType.Address
                        {
                            Street = customerRecord.PostalAddressLine1,
                            Suburb = customerRecord.PostalAddressLine2,
                            City = customerRecord.PostalAddressLine3,
                            Postcode = customerRecord.PostalAddressLine4
                        };
                    newCustomer.Website = customerRecord.Website;
                    // Imported customers start with every contact permission switched on.
                    newCustomer.AllowBulkEMail = true;
                    newCustomer.AllowEmail = true;
                    newCustomer.AllowFax = true;
                    newCustomer.AllowMail = true;
                    newCustomer.AllowPhone = true;
                    newCustomer.AllowText = true;
                    // First throws if no value with this description exists. The (bool) cast
                    // throws if the stored value is not a bool, whereas the "as Guid?" used for
                    // the payment term gives null for a value that isn't a Guid.
                    newCustomer.CreditHold = (bool)joinedPreferencesAndValues.First(x => x.PreferenceValue.PreferenceDescription.Equals("StopOnCredit", StringComparison.InvariantCultureIgnoreCase)).PreferenceValue.Value;
                    newCustomer.PaymentMethodId = 5;
                    newCustomer.PaymentTermId = joinedPreferencesAndValues.First(x => x.PreferenceValue.PreferenceDescription.Equals("DefaultPaymentTerm", StringComparison.InvariantCultureIgnoreCase)).PreferenceValue.Value as Guid?;
                    newCustomer.DefaultPricingLevel = 1;
                    // AddCustomer commits this customer on its own before the contact and note are
                    // created, so they can refer to its Id.
                    var response = ((ICustomerBusiness)this).AddCustomer(new AddCustomerRequest() { Customers = new Customer[] { newCustomer }, SessionId = request.SessionId });
                    if (response.Success)
                    {
                        if (!string.IsNullOrWhiteSpace(customerRecord.ContactPersonName))
                        {
                            var contactPerson = Contact.CreateNew();
                            // The name is split at its first space. "Ann Marie Smith" gives
                            // FirstName "Ann" and, after Substring and Trim, LastName "Marie
                            // Smith". A single word goes entirely into LastName.
                            var nameFragments = customerRecord.ContactPersonName.Split(' ');
                            if (nameFragments.Length > 1)
                            {
                                contactPerson.FirstName = nameFragments[0];
                                contactPerson.LastName = customerRecord.ContactPersonName.Substring(contactPerson.FirstName.Length).Trim();
                            }
                            else
                            {
                                contactPerson.LastName = customerRecord.ContactPersonName;
                            }

                            // The contact copies the customer's email, mobile, work phone and both
                            // addresses.
                            contactPerson.Email = newCustomer.Email;
                            contactPerson.EntityId = newCustomer.Id;
                            contactPerson.IsPrimary = true;
                            contactPerson.Mobile = newCustomer.Mobile;
                            contactPerson.Phone = newCustomer.PhoneWork;
                            contactPerson.PhysicalAddress = newCustomer.PhysicalAddress;
                            contactPerson.PostalAddress = newCustomer.PostalAddress;
                            // PrimaryContactId is set on the in-memory DTO. SavePrimaryContact
                            // below can then find the link that AddContact creates and re-save
                            // that contact as primary.
                            newCustomer.PrimaryContactId = contactPerson.Id;
                            ((IContactBusiness)ObjectFactory.Resolve<ContactBusiness>()).AddContact(new AddContactRequest { Contact = contactPerson, OwnerId = newCustomer.Id, OwnerType = (int)ContactType.Customer, SessionId = request.SessionId });

                            this.SavePrimaryContact(new Customer[] { newCustomer }.ToList(), session);
                        }
                        if (!string.IsNullOrWhiteSpace(customerRecord.Notes))
                        {
                            // The note text is stored as its ASCII byte encoding, with DateEntered
                            // set to local time.
                            var note = new Note
                            {
                                DateEntered = DateTime.Now,
                                Description = System.Text.Encoding.ASCII.GetBytes(customerRecord.Notes),
                                OwnerId = newCustomer.Id,
                                Subject = "Note"
                            };
                            ((INoteBusiness)ObjectFactory.Resolve<NoteBusiness>()).SaveNote(new SaveNoteRequest { Note = note, SessionId = request.SessionId });
                        }
                    }
                }
            }
            // Success is returned once every record has been added, updated or skipped.
            return new ImportCustomerResponse() { Success = true };
        }

        MergeCustomerResponse ICustomerBusiness.MergeCustomer(MergeCustomerRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            // Both ids must be non-empty and both customers must exist. These checks run before
            // the unit of work is opened, so nothing is staged on failure.
            if (request.CustomerFromId == Guid.Empty)
            {
                throw new ArgumentException("CustomerFromId");
            }
            if (request.CustomerToId == Guid.Empty)
            {
                throw new ArgumentException("CustomerToId");
            }
            var customerFrom = Repository.Loader.Repositories.CustomerRepository.All().FirstOrDefault(x => x.Id == request.CustomerFromId);
            var customerTo = Repository.Loader.Repositories.CustomerRepository.All().FirstOrDefault(x => x.Id == request.CustomerToId);
            if (customerFrom == null)
            {
                throw new RecordNotFoundException("Customer to be merged from");
            }
            if (customerTo == null)
            {
                throw new RecordNotFoundException("Customer to be merged to");
            }

            using (UnitOfWork uow = new UnitOfWork(session))
            {
                // Contacts are joined to their owner links, then to customers, so only links owned
                // by a customer remain. These are then narrowed to the source customer.
                var contactQuery = Repository.Loader.Repositories.ContactRepository.All()
                    .Join(Repository.Loader.Repositories.ContactOwnerRepository.All(),
                        c => c.Id,
                        ec => ec.ContactId,
                        (c, ec) => new { Contact = c, EntityContact = ec });

                var records = from q in contactQuery
                              join cust in Repository.Loader.Repositories.CustomerRepository.All() on q.EntityContact.EntityId equals cust.Id
                              select new { EntityContact = q.EntityContact };

                records = records.Where(x => x.EntityContact.EntityId == request.CustomerFromId);
                // Any and the foreach each enumerate the query, so the joins run twice. The same
                // pattern repeats for each record type below.
                if (records.Any())
                {
                    IEntityContactRepository repository = Repository.Loader.Repositories.ContactOwnerRepository;
                    foreach (var record in records)
                    {
                        if (record.EntityContact != null)
                        {
                            // The link goes through the DTO to change its EntityId, then is
                            // converted back to the domain type that the repository registration
                            // takes.
                            var entityContact = record.EntityContact.Convert<EntityContact>();
                            entityContact.EntityId = request.CustomerToId;
                            uow.RegisterChanged(entityContact.Convert<Domain.DomainObjects.EntityContact>(), repository);
                        }
                    }
                }

                // Notes move by OwnerId alone, whatever kind of owner the repository records.
                var notes = Repository.Loader.Repositories.NoteRepository.All().Where(x => x.OwnerId == request.CustomerFromId);
                if (notes.Any())
                {
                    INoteRepository repository = Repository.Loader.Repositories.NoteRepository;
                    foreach (var notes_loopVariable in notes)
                    {
                        var note = notes_loopVariable.Convert<Service.Common.DTO.Note>();
                        note.OwnerId = request.CustomerToId;
                        uow.RegisterChanged(note.Convert<Domain.DomainObjects.Note>(), repository);
                    }
                }

                // Vehicles move by ClientId.
                var vehicles = Repository.Loader.Repositories.VehicleRepository.Find().Where(x => x.ClientId == request.CustomerFromId);
                if (vehicles.Any())
                {
                    IVehicleRepository repository = Repository.Loader.Repositories.VehicleRepository;
                    foreach (var vehicles_loopVariable in vehicles)
                    {
                        var vehicle = vehicles_loopVariable.Convert<Service.Common.DTO.Vehicle>();
                        vehicle.ClientId = request.CustomerToId;
                        uow.RegisterChanged(vehicle.Convert<Domain.DomainObjects.Vehicle>(), repository);
                    }
                }

                // Quotes match on either field. Each field is moved only if it pointed at the
                // source, so a quote whose QuoteTo names a third customer keeps that value.
                var quotes = Repository.Loader.Repositories.QuoteRepository.Find().Where(x => x.QuoteTo == request.CustomerFromId || x.CustomerId == request.CustomerFromId);
                if (quotes.Any())
                {
                    IQuoteRepository repository = Repository.Loader.Repositories.QuoteRepository;
                    foreach (var quotes_loopVariable in quotes)
                    {
                        var quote = quotes_loopVariable.Convert<Service.Common.DTO.Quote>();
                        if (quote.QuoteTo == request.CustomerFromId)
                            quote.QuoteTo = request.CustomerToId;
                        if(quote.CustomerId == request.CustomerFromId)
                            quote.CustomerId = request.CustomerToId;
                        uow.RegisterChanged(quote.Convert<Domain.DomainObjects.Quote>(), repository);
                    }
                }

                // Work orders use the same rule: InvoiceTo and CustomerId are each moved only when
                // they referenced the source customer.
                var workOrders = Repository.Loader.Repositories.WorkOrderRepository.Find().Where(x => x.InvoiceTo == request.CustomerFromId || x.CustomerId == request.CustomerFromId);
                if (workOrders.Any())
                {
                    IWorkOrderRepository repository = Repository.Loader.Repositories.WorkOrderRepository;
                    foreach (var wo_loopVariable in workOrders)
                    {
                        var WO = wo_loopVariable.Convert<Service.Common.DTO.WorkOrder>();
                        if (WO.InvoiceTo == request.CustomerFromId)
                            WO.InvoiceTo = request.CustomerToId;
                        if(WO.CustomerId == request.CustomerFromId)
                            WO.CustomerId = request.CustomerToId;
                        uow.RegisterChanged(WO.Convert<Domain.DomainObjects.WorkOrder>(), repository);
                    }
                }
                
                // Invoices follow the same per-field rule as quotes and work orders.
                var invoices = Repository.Loader.Repositories.InvoiceRepository.Find().Where(x => x.InvoiceTo == request.CustomerFromId || x.CustomerId == request.CustomerFromId);
                if (invoices.Any())
                {
                    IInvoiceRepository repository = Repository.Loader.Repositories.InvoiceRepository;
                    foreach (var invoice_loopVariable in invoices)
                    {
                        var invoice = invoice_loopVariable.Convert<Service.Common.DTO.Invoice>();
                        if (invoice.InvoiceTo == request.CustomerFromId)
                            invoice.InvoiceTo = request.CustomerToId;
                        if (invoice.CustomerId == request.CustomerFromId)
                            invoice.CustomerId = request.CustomerToId;
                        uow.RegisterChanged(invoice.Convert<Domain.DomainObjects.Invoice>(), repository);
                    }
                }

                // Received payments move by EntityId.
                var payments = Repository.Loader.Repositories.ReceivePaymentRepository.Find().Where(x => x.EntityId == request.CustomerFromId);
                if (payments.Any())
                {
                    IReceivablePaymentRepository repository = Repository.Loader.Repositories.ReceivePaymentRepository;
                    foreach (var payment_loopVariable in payments)
                    {
                        var payment = payment_loopVariable.Convert<Service.Common.DTO.Payment>();
                        payment.EntityId = request.CustomerToId;
                        uow.RegisterChanged(payment.Convert<Domain.DomainObjects.Payment>(), repository);
                    }
                }

                // The source customer is removed last, in the same commit as all the moves. If
                // anything throws before Commit, no record is written.
                uow.RegisterRemoved(customerFrom, Repository.Loader.Repositories.CustomerRepository);
                uow.Commit();

                return new MergeCustomerResponse
                {
                    Success = true
                };
            }
        }

        #region Private Methods

        /// <summary>
        /// Maps a DTO to a new domain customer. The two address conversions copy into the address
        /// objects held by newCustomer, separately from the top-level conversion. Then a blank or
        /// marker CustomerCode is replaced with the repository's next number.
        /// </summary>
        private Model.ICustomer CreateNewCustomer(Customer source)
        {
            var newCustomer = new Domain.DomainObjects.Customer();
            source.Convert<Service.Common.DTO.Customer, Domain.DomainObjects.Customer>(newCustomer);
            source.PhysicalAddress.Convert<ComplextType.Address, ComplextType.Address>(newCustomer.PhysicalAddress);
            source.PostalAddress.Convert<ComplextType.Address, ComplextType.Address>(newCustomer.PostalAddress);

            if (string.IsNullOrWhiteSpace(source.CustomerCode) || source.CustomerCode.Equals(GENERATED_CODE, StringComparison.InvariantCultureIgnoreCase))
            {
                newCustomer.CustomerCode = Repository.Loader.Repositories.CustomerRepository.NextNumber();
            }
            return newCustomer;
            
        }

        /// <summary>
        /// Loads the stored customer by the DTO's Id and overwrites it and both of its addresses
        /// with the DTO's values. When no record matches, it throws ArgumentNullException, and the
        /// caller's batch stops before Commit.
        /// </summary>
        private Model.ICustomer GetCustomerToUpdate(Customer source)
        {
            var customerToUpdate = Repository.Loader.Repositories.CustomerRepository.FindCustomer(new FindCustomerRequest() { CustomerId = source.Id }).Records.FirstOrDefault();

            if (customerToUpdate == null)
            {
                throw new ArgumentNullException("Customer could not be found");
            }
            source.Convert<Service.Common.DTO.Customer, Model.ICustomer>(customerToUpdate);
            source.PhysicalAddress.Convert<ComplextType.Address, ComplextType.Address>(customerToUpdate.PhysicalAddress);
            source.PostalAddress.Convert<ComplextType.Address, ComplextType.Address>(customerToUpdate.PostalAddress);
            return customerToUpdate;
        }

        /// <summary>
        /// Copies the DTO's fields one by one onto a model customer. This covers identity, contact
        /// details, credit and payment settings, primary contact, pricing level, contact
        /// permissions and IsActive.
        /// </summary>
        private void SetCustomer(Customer source, Model.ICustomer destination)
        {
            destination.CustomerCode = source.CustomerCode;
            destination.CustomerName = source.CustomerName;
            destination.Email = source.Email;
            destination.Fax = source.Fax;
            destination.Id = source.Id;
            destination.Mobile = source.Mobile;
            destination.PhoneHome = source.PhoneHome;
            destination.PhoneWork = source.PhoneWork;
            destination.PhysicalAddress = source.PhysicalAddress;
            destination.PostalAddress = source.PostalAddress;
            destination.CreditHold = source.CreditHold;
            destination.CreditLimit = source.CreditLimit;
            destination.PaymentTermId = source.PaymentTermId;
            destination.PaymentMethodId = source.PaymentMethodId;
            destination.PrimaryContactId = source.PrimaryContactId;
            destination.DefaultPricingLevel = source.DefaultPricingLevel;
            destination.PreferredContactType = source.PreferredContactType;
            destination.AllowEmail = source.AllowEmail;
            destination.AllowPhone = source.AllowPhone;
            destination.AllowMail = source.AllowMail;
            destination.AllowBulkEMail = source.AllowBulkEMail;
            destination.AllowFax = source.AllowFax;
            destination.AllowText = source.AllowText;
            destination.IsActive = source.IsActive;
        }

        /// <summary>
        /// For each customer with a non-empty PrimaryContactId, the link between the customer and
        /// that contact is looked up. If it exists, the contact is marked primary and sent to the
        /// contact service. Customers with no primary contact, or whose contact isn't linked to
        /// them, are skipped without an error.
        /// </summary>
        private void SavePrimaryContact(List<Customer> customers, IApplicationSession session)
        {
            customers.ForEach((customer) =>
            {
                if (customer.PrimaryContactId.HasValue && !customer.PrimaryContactId.Value.Equals(Guid.Empty))
                {
                    var contactOwner = GetCustomerContact(customer.Id, customer.PrimaryContactId.GetValueOrDefault());
                    if (contactOwner != null)
                    {
                        var primaryContact = contactOwner.Contact.ConvertContact();
                        primaryContact.IsPrimary = true;
                        UpdatePrimaryContact(session, customer, primaryContact);
                    }
                }
            });
        }

        /// <summary>
        /// Returns the first owner link that matches both the contact and the customer, or null
        /// when there is none.
        /// </summary>
        private static Domain.DomainObjects.ContactOwner GetCustomerContact(Guid customerId, Guid contactId)
        {
            return Repository.Loader.Repositories.ContactRepository.FindContactOwner(new FindContactRequest() { ContactId = contactId, OwnerId = customerId }).Records.FirstOrDefault();
        }
        /// <summary>
        /// The contact service comes from ServiceFactory here, whereas ImportCustomer gets its
        /// contact service from ObjectFactory. The update carries the customer as owner and the
        /// session's Id.
        /// </summary>
        private static void UpdatePrimaryContact(IApplicationSession session, Customer customer, Contact contact)
        {
            var businessContact = ServiceFactory<IContactBusiness>.Instance;
            businessContact.UpdateContact(new UpdateContactRequest()
            {
                Contact = contact,
                OwnerId = customer.Id,
                OwnerType = (int)ContactType.Customer,
                SessionId = session.Id
            });
        }

        /// <summary>
        /// Every owner link returned for the customer is registered for removal in the caller's
        /// unit of work. The contact records themselves are not touched here.
        /// </summary>
        private void RemoveCustomerContact(UnitOfWork uow, Guid customerId)
        {
            var ec = Repository.Loader.Repositories.ContactOwnerRepository.FindEntityContact(Guid.Empty, customerId).Records;
            foreach (var entityContact in ec)
            {
                uow.RegisterRemoved(entityContact, Repository.Loader.Repositories.ContactOwnerRepository);
            }
        }

        /// <summary>
        /// The anchor date is today unless both Year and Month are given; if only one is given,
        /// today is still used. For a past month the anchor is that month's last day. For the
        /// current month it is today, because GetEndDayOfTheMonth returns today's day. Level 1 is
        /// filled only in the current month.
        /// </summary>
        private FinanceSummary BuildFinanceSummary(FindFinanceSummaryRequest request)
        {
            IInvoiceBusiness invoiceBusiness = ValroRen.ObjectFactory.Resolve<InvoiceBusiness>();
            var startDate = DateTime.Today;
            var selectedDate = startDate;
            if (request.Year.HasValue && request.Month.HasValue)
            {
                // A Month outside 1 to 12 makes the DateTime constructor throw
                // ArgumentOutOfRangeException.
                selectedDate = new DateTime(request.Year.Value, request.Month.Value, GetEndDayOfTheMonth(request.Year, request.Month), 0, 0, 0);
            }
            // Buckets 2 to 5 use this anchor: due in the last 30 days, 30 to 60 days back, 60 to
            // 89 days back, and overdue before 89 days. Each sums AmountDue minus PaidAmount. The
            // four period totals ignore the anchor and use the current clock, counting only
            // non-void invoices.
            bool currentCalendarSelected = (selectedDate.Year == startDate.Year && selectedDate.Month == startDate.Month);

            var result = new FinanceSummary
            {
                BalanceDueLevel1 = !currentCalendarSelected ? 0 : invoiceBusiness.FindInvoiceDueSummary(new Service.Common.Request.FindInvoiceDueRequest()
            {
                InvoiceTo = request.EntityId,
                CurrentDue = startDate
            }).InvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),

                BalanceDueLevel2 = invoiceBusiness.FindInvoiceDueSummary(new Service.Common.Request.FindInvoiceDueRequest
                {
                    InvoiceTo = request.EntityId,
                    DueFrom = selectedDate.AddDays(-30),
                    DueTo = selectedDate
                }).InvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),

                BalanceDueLevel3 = invoiceBusiness.FindInvoiceDueSummary(new Service.Common.Request.FindInvoiceDueRequest
                {
                    InvoiceTo = request.EntityId,
                    DueFrom = selectedDate.AddDays(-60),
                    DueTo = selectedDate.AddDays(-30)
                }).InvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),

                BalanceDueLevel4 = invoiceBusiness.FindInvoiceDueSummary(new Service.Common.Request.FindInvoiceDueRequest
                {
                    InvoiceTo = request.EntityId,
                    DueFrom = selectedDate.AddDays(-89),
                    DueTo = selectedDate.AddDays(-60)
                }).InvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),

                BalanceDueLevel5 = invoiceBusiness.FindInvoiceDueSummary(new Service.Common.Request.FindInvoiceDueRequest
                {
                    InvoiceTo = request.EntityId,
                    OverDue = selectedDate.AddDays(-89)
                }).InvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),

                TransactionMonthToDate = invoiceBusiness.FindInvoiceSummary(new Service.Common.Request.FindInvoiceSummaryRequest
                {
                    InvoiceTo = request.EntityId,
                    StartDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1),
                    EndDate = System.DateTime.Now,
                    FilterDateType = (int)DateFilterType.InvoiceDate,
                    DatePeriod = 6
                }).Invoices.Where(i => !i.IsVoid).Sum(i => i.TotalDue),

                TransactionYearToDate = invoiceBusiness.FindInvoiceSummary(new Service.Common.Request.FindInvoiceSummaryRequest
                {
                    InvoiceTo = request.EntityId,
                    StartDate = new DateTime(System.DateTime.Now.Year, 1, 1),
                    EndDate = System.DateTime.Now,
                    FilterDateType = (int)DateFilterType.InvoiceDate,
                    DatePeriod = 6
                }).Invoices.Where(i => !i.IsVoid).Sum(i => i.TotalDue),

                TransactionLastYear = invoiceBusiness.FindInvoiceSummary(new Service.Common.Request.FindInvoiceSummaryRequest
                {
                    InvoiceTo = request.EntityId,
                    StartDate = new DateTime(System.DateTime.Now.Year - 1, 1, 1),
                    EndDate = new DateTime(System.DateTime.Now.Year - 1, 12, System.Globalization.CultureInfo.CurrentCulture.Calendar.GetDaysInMonth(System.DateTime.Now.Year - 1, 12)),
                    FilterDateType = (int)DateFilterType.InvoiceDate,
                    DatePeriod = 6
                }).Invoices.Where(i => !i.IsVoid).Sum(i => i.TotalDue),

                TransactionLifeTime = invoiceBusiness.FindInvoiceSummary(new Service.Common.Request.FindInvoiceSummaryRequest
                {
                    InvoiceTo = request.EntityId
                }).Invoices.Where(i => !i.IsVoid).Sum(i => i.TotalDue)
            };
            return result;
        }
        /// <summary>
        /// Gives the day that ends a month's reporting window. For the current month it is today's
        /// day number; for any other month it is the month's length, so February in a leap year
        /// gives 29. A missing year or month falls back to the current one.
        /// </summary>
        private int GetEndDayOfTheMonth(int? year, int? month)
        {
            DateTime selectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0);
            int selectedYear = DateTime.Today.Year;
            int selectedMonth = DateTime.Today.Month;
            if (month.HasValue)
            {
                selectedMonth = month.Value;
            }
            if (year.HasValue)
            {
                selectedYear = year.Value;
            }

            if (selectedDate.Year == selectedYear && selectedDate.Month == selectedMonth)
                return selectedDate.Day;
            else
                return DateTime.DaysInMonth(selectedYear, selectedMonth);

        }

        /// <summary>
        /// References are checked in order: vehicles, quotes, work orders, invoices, then payments.
        /// Checking stops at the first hit, and the method returns true only when none is found.
        /// Quotes are matched by CustomerId alone here, while MergeCustomer also matches QuoteTo.
        /// </summary>
        private bool IsOkToDeleteCustomer(Guid customerId)
        {
            var result = false;

            result = Repository.Loader.Repositories.VehicleRepository.Find().Where(v => v.ClientId.Equals(customerId)).Any();

            if(!result)
                result = Repository.Loader.Repositories.QuoteRepository.Find().Where(q => q.CustomerId.Equals(customerId)).Any();

            if(!result)
                result = Repository.Loader.Repositories.WorkOrderRepository.Find().Where(w => w.CustomerId.Equals(customerId)).Any();

            if(!result)
                result = Repository.Loader.Repositories.InvoiceRepository.Find().Where(i => i.CustomerId.Equals(customerId)).Any();

            if(!result)
                result = Repository.Loader.Repositories.ReceivePaymentRepository.Find().Where(p => p.EntityId.Equals(customerId)).Any();

            return !result;
        }
        #endregion
    }
}
