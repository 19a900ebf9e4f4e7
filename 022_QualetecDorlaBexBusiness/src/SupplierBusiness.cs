/*
 * Serves supplier operations: searching suppliers, adding, updating and deleting them, and
 * building aged-balance and turnover figures from supplier invoice queries. Writes run in a
 * UnitOfWork opened on a session checked by SessionHelper: objects are registered with their
 * repository and nothing reaches storage until Commit. An update commits the supplier changes
 * first and only then pushes each primary contact through the contact business service, so that
 * step is outside the supplier commit. A delete is refused, with Success false, while any product,
 * purchase order, supplier invoice or payment refers to the supplier; otherwise its contact links
 * and the supplier are removed in one commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Domain;
using Qualetec.Validation;
using Qualetec.ServiceManager;
using Qualetec.DorlaBex.Service.Common;
using System.Globalization;
using ContactOwnerType = TordeMex.EntityType;

namespace Qualetec.DorlaBex.Business
{
    public class SupplierBusiness : ISupplierBusiness
    {
        /// <summary>
        /// Sentinel supplier code: in CreateNewSupplier a code equal to this text, compared
        /// ignoring case under the invariant culture, is treated like a blank code and replaced by
        /// the repository's NextNumber value.
        /// </summary>
        private const string GENERATED_CODE = "<<Generated>>";

        #region ISupplierBusiness Members
        /// <summary>
        /// Passes the request straight to the repository and converts each ISupplier record to the
        /// service DTO; TotalRows is copied from the repository result rather than counted from the
        /// converted array.
        /// </summary>
        FindSupplierResponse ISupplierBusiness.FindSupplier(FindSupplierRequest request)
        {
            var result = Repositories.SupplierRepository.FindSupplier(request);
            return new FindSupplierResponse()
            {
                Success = true,
                Suppliers = Qualetec.DorlaBex.Service.Common.Helper.Convert<Qualetec.DorlaBex.Model.ISupplier, Qualetec.DorlaBex.Service.Common.DTO.Supplier>(result.Records).ToArray(),
                TotalRows = result.TotalRows
            };
        }

        /// <summary>
        /// Both type arguments of Convert are the same SupplierSummary DTO type, because the
        /// repository already returns summary DTOs rather than domain objects.
        /// </summary>
        FindSupplierSummaryResponse ISupplierBusiness.FindSupplierSummary(FindSupplierSummaryRequest request)
        {
            var result = Repositories.SupplierRepository.FindSupplierSummary(request);

            return new FindSupplierSummaryResponse()
            {
                Success = true,
                Suppliers = Qualetec.DorlaBex.Service.Common.Helper.Convert<Qualetec.DorlaBex.Service.Common.DTO.SupplierSummary, Qualetec.DorlaBex.Service.Common.DTO.SupplierSummary>(result.Records).ToArray(),
                TotalRows = result.TotalRows
            };

        }

        /// <summary>
        /// Returns the repository's name records as they come; unlike the other finders this
        /// response sets no TotalRows.
        /// </summary>
        FindEntitySummaryNameResponse ISupplierBusiness.FindSupplierNameSummary(FindEntitySummaryNameRequest request)
        {
            var result = Repositories.SupplierRepository.FindSupplierNameSummary(request);
            return new FindEntitySummaryNameResponse()
            {
                Success = true,
                EntityNames = result.Records.ToArray()
            };
        }

        /// <summary>
        /// All figures come from BuildFinanceSummary, so the five due levels are relative to the
        /// requested month while the transaction totals are always relative to the current clock.
        /// </summary>
        FindFinanceSummaryResponse ISupplierBusiness.FindFinanceSummary(FindFinanceSummaryRequest request)
        {
            FinanceSummary financeSummary = BuildFinanceSummary(request);

            return new FindFinanceSummaryResponse()
            {
                Success = true,
                FinanceSummary = financeSummary
            };
        }

        /// <summary>
        /// Wraps the public overload in its own unit of work and commits it; if validation or
        /// creation throws, Commit is never reached and the using block disposes the unit of work
        /// with nothing saved.
        /// </summary>
        AddSupplierResponse ISupplierBusiness.AddSupplier(AddSupplierRequest request)
        {
            IApplicationSession session = null;
            SessionHelper.ValidateSession(request, out session);
            using (IUnitOfWork uow = new UnitOfWork(session))
            {    
                AddSupplierResponse response = AddSupplier(request, uow);
                uow.Commit();
                return response;
            }
        }

        /// <summary>
        /// Only registers new suppliers in the supplied unit of work and never commits, so the
        /// caller owns the transaction and must call Commit itself.
        /// </summary>
        public AddSupplierResponse AddSupplier(AddSupplierRequest request, IUnitOfWork uow)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // An empty list is rejected the same way as a null one, with an ArgumentNullException
            // named "Suppliers".
            if (request.Suppliers == null || request.Suppliers.Any() == false)
            {
                throw new ArgumentNullException("Suppliers");
            }

            List<ISupplier> addedSuppliers = new List<ISupplier>();


            // Each DTO is validated before its domain object is built; if a later supplier fails
            // validation, the earlier ones stay registered in the unit of work but are not
            // committed by this method.
            foreach (Qualetec.DorlaBex.Service.Common.DTO.Supplier requestSupplier in request.Suppliers)
            {
                ValidationHelper.EnsureFieldValid(requestSupplier);
                ISupplier newSupplier = CreateNewSupplier(requestSupplier);
                uow.RegisterNew(newSupplier, Repositories.SupplierRepository);
                addedSuppliers.Add(newSupplier);
            }

            // The response is built from the domain objects, so a generated supplier code is
            // returned to the caller instead of the sentinel or blank code that was sent.
            return new AddSupplierResponse
            {
                Success = true,
                AddedSuppliers = addedSuppliers.ConvertSuppliers().ToArray()
            };
        }


       

        /// <summary>
        /// Loads each existing supplier, overwrites it from the DTO and commits all of them
        /// together; primary contacts are saved afterwards through a separate service call, so a
        /// failure there leaves the supplier changes already committed.
        /// </summary>
        UpdateSupplierResponse ISupplierBusiness.UpdateSupplier(UpdateSupplierRequest request)
        {
            IApplicationSession session = null;
            SessionHelper.ValidateSession(request, out session);
            using (IUnitOfWork uow = new UnitOfWork(session))
            {
                var repos = Repositories.SupplierRepository;
                List<ISupplier> updatedSuppliers = new List<ISupplier>();
                foreach (Qualetec.DorlaBex.Service.Common.DTO.Supplier requestSupplier in request.Suppliers)
                {
                    ValidationHelper.EnsureFieldValid(requestSupplier);
                    // Throws when the supplier id is not found, which stops the loop before
                    // Commit, so no supplier in the request is saved.
                    ISupplier updatedSupplier = GetSupplierToUpdate(requestSupplier);
                    uow.RegisterChanged(updatedSupplier, repos);
                    updatedSuppliers.Add(updatedSupplier);
                }

                uow.Commit();

                // Uses the request DTOs, not the reloaded domain objects, so the PrimaryContactId
                // that is applied is the one the caller sent.
                SavePrimaryContact(request.Suppliers.ToList(), session);

                return new UpdateSupplierResponse
                {
                    Success = true,
                    UpdatedSuppliers = updatedSuppliers.ConvertSuppliers().ToArray()
                };
            }
        }

        /// <summary>
        /// A missing supplier throws, a supplier that is still referenced gets a response with
        /// Success false and a message, and only an unreferenced supplier is removed together with
        /// its contact links in one commit.
        /// </summary>
        DeleteSupplierResponse ISupplierBusiness.DeleteSupplier(DeleteSupplierRequest request)
        {
            IApplicationSession session = null;
            SessionHelper.ValidateSession(request, out session);

            using (UnitOfWork uow = new UnitOfWork(session))
            {
                // Looks the supplier up through the general finder with only the id set and takes
                // the first record, or null when there is none.
                ISupplier supplierToDelete = Repositories
                    .SupplierRepository
                    .FindSupplier(new FindSupplierRequest() { SupplierId = request.SupplierId }).Records.FirstOrDefault();

                if (supplierToDelete == null)
                {
                    throw new ArgumentException("Record not found");
                }

                // Check if Supplier can be deleted
                if (IsOkToDeleteSuppplier(request.SupplierId) == false)
                {
                    // Returning here leaves the unit of work uncommitted, so nothing registered so
                    // far is saved.
                    return new DeleteSupplierResponse()
                    {
                        Message = "Supplier cannot be deleted as this supplier has one or more transactions. Alternatively make this supplier as invactive",
                        Success = false
                    };
                }

                // Contact links are registered for removal in the same unit of work as the
                // supplier, so both are saved or neither is.
                RemoveSupplierContact(uow, request.SupplierId);

                uow.RegisterRemoved(supplierToDelete, Repositories.SupplierRepository);
                uow.Commit();

                return new DeleteSupplierResponse()
                {
                    Success = true
                };

            }
        }

        /// <summary>
        /// Lists active suppliers whose aged balance is positive in at least one due level; when
        /// EntityId is given only that supplier is looked up, otherwise SupplierIds stays null.
        /// </summary>
        FindOutStandingTransactionResponse ISupplierBusiness.FindOutStandingTransaction(FindOutStandingTransactionRequest request)
        {
            Guid[] supplierIds = null;
            if (request.EntityId.HasValue)
            {
                supplierIds = new Guid[] { request.EntityId.Value };
            }
            var result = Repositories.SupplierRepository.FindSupplierSummary(new FindSupplierSummaryRequest()
            {
                IncludeInActive = false,
                SupplierIds = supplierIds
            }).Records;

            if (request.OutstandingOnly)
            {
                // Math.Round uses its default rounding of midpoints to even, so a balance of 0.5
                // rounds to 0 and is dropped while 0.51 rounds to 1 and is kept.
                result = result.Where(c => Math.Round(c.Balance) > 0);
            }

            // Each remaining supplier gets a full BuildFinanceSummary, which makes nine invoice
            // queries per supplier; the query is lazy and runs at ToArray, and only the id, the
            // name and the five due levels are copied into the result.
            var finanaceSummaries = result.Select(q => new
            {
                supplier = q,
                financeSummary = BuildFinanceSummary(new FindFinanceSummaryRequest
                {
                    EntityId = q.Id,
                    Month = request.Month,
                    Year = request.Year
                })
            }).Where(x =>
                x.financeSummary.BalanceDueLevel1 > 0 ||
                x.financeSummary.BalanceDueLevel2 > 0 ||
                x.financeSummary.BalanceDueLevel3 > 0 ||
                x.financeSummary.BalanceDueLevel4 > 0 ||
                x.financeSummary.BalanceDueLevel5 > 0
                ).Select(cf => new FinanceSummary()
                {
                    EntityId = cf.supplier.Id,
                    EntityName = cf.supplier.SupplierName,
                    BalanceDueLevel1 = cf.financeSummary.BalanceDueLevel1,
                    BalanceDueLevel2 = cf.financeSummary.BalanceDueLevel2,
                    BalanceDueLevel3 = cf.financeSummary.BalanceDueLevel3,
                    BalanceDueLevel4 = cf.financeSummary.BalanceDueLevel4,
                    BalanceDueLevel5 = cf.financeSummary.BalanceDueLevel5
                });

            return new FindOutStandingTransactionResponse()
            {
                Success = true,
                OutstandingTransactions = finanaceSummaries.ToArray()
            };
        }

        #endregion

        #region Private methods

        /// <summary>
        /// SetSupplier copies the DTO's code first, so the code from the request is kept unless it
        /// is blank, whitespace or the sentinel; for example "&lt;&lt;generated&gt;&gt;" also
        /// matches, because the comparison ignores case.
        /// </summary>
        private ISupplier CreateNewSupplier(Supplier source)
        {
            var destination = new Domain.DomainObjects.Supplier();
            SetSupplier(source, destination);

            if (string.IsNullOrWhiteSpace(source.SupplierCode) || source.SupplierCode.Equals(GENERATED_CODE, StringComparison.InvariantCultureIgnoreCase))
            {
                destination.SupplierCode = Repositories.SupplierRepository.NextNumber();
            }

            return destination;
        }

        /// <summary>
        /// A supplier that is not found raises ArgumentNullException with the message text passed
        /// as the parameter name.
        /// </summary>
        private ISupplier GetSupplierToUpdate(Supplier source)
        {
            ISupplier destination = Repositories.SupplierRepository.FindSupplier(new FindSupplierRequest
            {
                SupplierId = source.Id
            }).Records.FirstOrDefault();

            if (destination == null)
            {
                throw new ArgumentNullException("Supplier could not be found");
            }

            SetSupplier(source, destination);

            return destination;
        }

        /// <summary>
        /// Copies a fixed set of fields including Id; on update any field not listed here keeps the
        /// value loaded from the repository.
        /// </summary>
        private void SetSupplier(Supplier source, ISupplier destination)
        {
            destination.Id = source.Id;
            destination.SupplierCode = source.SupplierCode;
            destination.CompanyName = source.CompanyName;
            destination.Address = source.Address;
            destination.WorkPhone = source.WorkPhone;
            destination.Mobile = source.Mobile;
            destination.Fax = source.Fax;
            destination.Email = source.Email;
            destination.WebSite = source.WebSite;
            destination.PrimaryContactId = source.PrimaryContactId;

            destination.PaymentTermId = source.PaymentTermId;
            destination.PaymentMethodId = source.PaymentMethodId;
            destination.AccountNumber = source.AccountNumber;
            destination.IsActive = source.IsActive;
            destination.SupplierSince = source.SupplierSince;
            destination.SupplierSpecialist = source.SupplierSpecialist;
            destination.AccountingReference = source.AccountingReference;
        }

        /// <summary>
        /// Only suppliers with a PrimaryContactId are handled, and only when that contact is linked
        /// to the supplier as its owner; an unlinked contact id is skipped without error.
        /// </summary>
        private void SavePrimaryContact(List<Qualetec.DorlaBex.Service.Common.DTO.Supplier> Suppliers, IApplicationSession session)
        {
            Suppliers.ForEach(delegate(Supplier Supplier)
            {
                if (Supplier.PrimaryContactId.HasValue)
                {
                    Domain.DomainObjects.ContactOwner contactOwner = GetSupplierContact(Supplier.Id, Supplier.PrimaryContactId.GetValueOrDefault());
                    if (contactOwner != null)
                    {
                        // The stored contact is converted to a DTO and flagged as primary before
                        // it is sent back, so the contact's other fields are the stored ones, not
                        // values from the supplier request.
                        Qualetec.DorlaBex.Service.Common.DTO.Contact contact = contactOwner.Contact.ConvertContact();
                        contact.IsPrimary = true;
                        UpdatePrimaryContact(session, Supplier, contact);
                    }
                }
            });
        }

        /// <summary>
        /// Both ContactId and OwnerId are set, so a link is found only when this contact belongs to
        /// this supplier.
        /// </summary>
        private static Domain.DomainObjects.ContactOwner GetSupplierContact(Guid SupplierId, Guid contactId)
        {
            return Repositories.ContactRepository.FindContactOwner(new FindContactRequest()
            {
                ContactId = contactId,
                OwnerId = SupplierId
            }).Records.FirstOrDefault();
        }

        /// <summary>
        /// Resolves the contact business service through ServiceFactory and sends it the session
        /// id, so the update is handled by that service's own processing, outside the caller's unit
        /// of work.
        /// </summary>
        private static void UpdatePrimaryContact(IApplicationSession session, Qualetec.DorlaBex.Service.Common.DTO.Supplier supplier, Qualetec.DorlaBex.Service.Common.DTO.Contact contact)
        {
            var svc = ServiceFactory<IContactBusiness>.Instance;
            svc.UpdateContact(new UpdateContactRequest
            {
                Contact = contact,
                OwnerId = supplier.Id,
                OwnerType = (int)ContactOwnerType.Supplier,
                SessionId = session.Id
            });
        }

        /// <summary>
        /// Every record returned for the supplier is registered for removal in the supplied unit of
        /// work; nothing is deleted until the caller commits.
        /// </summary>
        private void RemoveSupplierContact(UnitOfWork uow, Guid supplierId)
        {
            var result = Repositories.ContactOwnerRepository.FindEntityContact(Guid.Empty, supplierId);
            foreach (var supplierContact in result.Records)
            {
                uow.RegisterRemoved(supplierContact, Repositories.ContactOwnerRepository);
            }
        }

        /// <summary>
        /// The due levels end at endDate: today, or the last day of the requested month, or today
        /// again if that month is the current one. Level 2 covers 30 days before endDate, level 3
        /// covers 30 to 60 days, level 4 covers 60 to 89 days and level 5 is due before 89 days;
        /// each level sums AmountDue minus PaidAmount. The four transaction totals use the current
        /// clock and leave out void invoices.
        /// </summary>
        private FinanceSummary BuildFinanceSummary(FindFinanceSummaryRequest request)
        {
            // One invoice service instance is resolved per call and used for all nine queries
            // below.
            ISupplierInvoiceBusiness sisvc = ValroRen.ObjectFactory.Resolve<SupplierInvoiceBusiness>();

            var today = DateTime.Today;
            var endDate = today;

            if (request.Year.HasValue && request.Month.HasValue)
            {
                // Both Year and Month must be set; a month outside 1 to 12 makes
                // DateTime.DaysInMonth in GetEndDayOfTheMonth throw ArgumentOutOfRangeException.
                endDate = new DateTime(request.Year.Value, request.Month.Value,
                    GetEndDayOfTheMonth(request.Year, request.Month), 0, 0, 0);
            }

            // With no Year or Month given, endDate is today, so this is true and level 1 is
            // filled; for any past month level 1 is 0.
            var isCurrentMonth = (endDate.Year == today.Year && endDate.Month == today.Month);
            
            return new FinanceSummary
            {
                BalanceDueLevel1 = isCurrentMonth ? sisvc.FindSupplierInvoiceDueSummary(
                   new FindSupplierInvoiceDueRequest
                    {
                        SupplierId = request.EntityId,
                        CurrentDue = today,
                    }).SupplierInvoicesDue.Sum(i => i.AmountDue - i.PaidAmount) : 0,
                BalanceDueLevel2 = sisvc.FindSupplierInvoiceDueSummary(
                   new FindSupplierInvoiceDueRequest
                    {
                        SupplierId = request.EntityId,
                        DueFrom = endDate.AddDays(-30),
                        DueTo = endDate
                    }).SupplierInvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),
                BalanceDueLevel3 = sisvc.FindSupplierInvoiceDueSummary(
                   new FindSupplierInvoiceDueRequest
                    {
                        SupplierId = request.EntityId,
                        DueFrom = endDate.AddDays(-60),
                        DueTo = endDate.AddDays(-30)
                    }).SupplierInvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),
                BalanceDueLevel4 = sisvc.FindSupplierInvoiceDueSummary(
                   new FindSupplierInvoiceDueRequest
                    {
                        SupplierId = request.EntityId,
                        DueFrom = endDate.AddDays(-89),
                        DueTo = endDate.AddDays(-60)
                    }).SupplierInvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),
                BalanceDueLevel5 = sisvc.FindSupplierInvoiceDueSummary(
                   new FindSupplierInvoiceDueRequest
                    {
                        SupplierId = request.EntityId,
                        OverDue = endDate.AddDays(-89)
                    }).SupplierInvoicesDue.Sum(i => i.AmountDue - i.PaidAmount),

                TransactionMonthToDate = sisvc.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest
                {
                    SupplierId = request.EntityId,
                    StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    EndDate = DateTime.Today,
                    FilterDateType = (int)TordeMex.InvoiceFilterDate.InvoiceDate,
                    DatePeriod = (int)TordeMex.DatePeriod.Day
                }).SupplierInvoices.Where(i => !i.IsVoid).Sum(i => i.TotalDue),

                TransactionYearToDate = sisvc.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest
                {
                    SupplierId = request.EntityId,
                    StartDate = new DateTime(DateTime.Now.Year, 1, 1),
                    EndDate = DateTime.Now,
                    FilterDateType = (int)TordeMex.InvoiceFilterDate.InvoiceDate,
                    DatePeriod = (int)TordeMex.DatePeriod.Day
                }).SupplierInvoices.Where(i => !i.IsVoid).Sum(i => i.TotalDue),


                TransactionLastYear = sisvc.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest
                {
                    SupplierId = request.EntityId,
                    StartDate = new DateTime(DateTime.Now.Year - 1, 1, 1),
                    EndDate = new DateTime(DateTime.Now.Year - 1, 12, CultureInfo.CurrentCulture.Calendar.GetDaysInMonth(DateTime.Now.Year - 1, 12)),
                    FilterDateType = (int)TordeMex.InvoiceFilterDate.InvoiceDate,
                    DatePeriod = (int)TordeMex.DatePeriod.Day
                }).SupplierInvoices.Where(i => !i.IsVoid).Sum(i => i.TotalDue),


                TransactionLifeTime = sisvc.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest
                {
                    SupplierId = request.EntityId
                }).SupplierInvoices.Where(i => !i.IsVoid).Sum(i => i.TotalDue),

            };

        }

        /// <summary>
        /// Returns today's day number for the current month, so endDate never goes past today, and
        /// otherwise the length of the month, for example 29 for month 2 of a leap year. A missing
        /// year or month falls back to today's.
        /// </summary>
        private int GetEndDayOfTheMonth(int? year, int? month)
        {
            var today = DateTime.Today;
            var _year = DateTime.Today.Year;
            var _month = DateTime.Today.Month;

            if (month.HasValue) _month = month.Value;
            if (year.HasValue) _year = year.Value;

            if (today.Year == _year && today.Month == _month)
            {
                return today.Day;
            }

            return DateTime.DaysInMonth(_year, _month);
        }

        /// <summary>
        /// The local allowDelete is true when a reference has been found, and the method returns
        /// its negation; the checks stop at the first repository that finds one, starting with
        /// products that use the supplier as their default supplier.
        /// </summary>
        private bool IsOkToDeleteSuppplier(Guid supplierId)
        {
            bool allowDelete = false;

            allowDelete = Repositories.ProductRepository.Find().Any(p => p.DefaultSupplierId != null && p.DefaultSupplierId.Value.Equals(supplierId));
            if (allowDelete == false)
            {
                allowDelete = Repositories.PurchaseOrderRepository.Find().Any(po => po.SupplierId.Equals(supplierId));
            }

            if (allowDelete == false)
            {
                allowDelete = Repositories.SupplierInvoiceRepository.Find().Any(si => si.SupplierId.Equals(supplierId));
            }

            // Check for payment records
            if (allowDelete == false)
            {
                // Payments are matched on EntityId, not SupplierId, so any payment whose EntityId
                // equals the supplier id blocks the delete.
                allowDelete = Repositories.PayPaymentRepository.Find().Any(p => p.EntityId.Equals(supplierId));
            }
            return allowDelete == false;
        }
        #endregion      
    }
}
