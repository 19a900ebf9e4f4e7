/*
 * Handles contact lookups and changes for customers and suppliers. Lookups pass the request
 * straight to the contact repository and wrap the records in a success response. Add, update and
 * delete each validate the session, open a unit of work, register their changes and commit once.
 * Add and update both call UpdateOwner, which chooses the customer or supplier branch by owner
 * type and registers that owner's primary contact change in the same unit of work. As a result,
 * the contact change and the owner change are committed together. An exception thrown before
 * Commit skips the commit and leaves the using block.
 */
using System;
using System.Linq;

using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using static Qualetec.DorlaBex.Service.Common.Helper;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using Contact = Qualetec.DorlaBex.Service.Common.DTO.Contact;
using EntityContact = Qualetec.DorlaBex.Domain.DomainObjects.EntityContact;

namespace Qualetec.DorlaBex.Business
{
    public class ContactBusiness : IContactBusiness
    {
        #region IContactBusiness Members

        /// <summary>
        /// The request goes to FindContactOwner unchanged, and each owner record is converted to a
        /// contact DTO. Success is true however many records match, so no match gives an empty
        /// array.
        /// </summary>
        FindContactResponse IContactBusiness.FindContact(FindContactRequest request)
        {
            var findResult = Repositories.ContactRepository.FindContactOwner(request);

            return new FindContactResponse
            {
                Success = true,
                Contacts = findResult.Records.ConvertContactOwners().ToArray()
            };
        }

        /// <summary>
        /// Summary records are returned as they come from the repository, with no conversion.
        /// </summary>
        FindEntitySummaryNameResponse IContactBusiness.FindContactNameSummary(FindEntitySummaryNameRequest request)
        {
            var findResult = Repositories.ContactRepository.FindContactNameSummary(request);

            return new FindEntitySummaryNameResponse
            {
                Success = true,
                EntityNames = findResult.Records.ToArray()
            };
        }

        AddContactResponse IContactBusiness.AddContact(AddContactRequest request)
        {
            IApplicationSession session;
            // The validated session is needed to construct the unit of work below.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                var contactRepository = Repositories.ContactRepository;

                // Field validation runs before anything is created or registered, so a failing
                // contact leaves the unit of work empty.
                ValidationHelper.EnsureFieldValid(request.Contact);

                var newContact = CreateNewContact(request.Contact);
                // The owner link takes its contact id from request.Contact.Id, so it points at
                // whatever id the incoming DTO carries.
                var newContactOwner = CreateNewContactOwner(request);
                uow.RegisterNew(newContact, contactRepository);
                uow.RegisterNew(newContactOwner, Repositories.ContactOwnerRepository);

                // OwnerType is cast from the request into TordeMex.EntityType. Any value other
                // than Customer or Supplier makes UpdateOwner throw NotSupportedException before
                // Commit, so nothing registered above is committed.
                UpdateOwner(new UpdateOwnerRequest
                            {
                                Contact = request.Contact,
                                OwnerId = request.OwnerId,
                                OwnerType = (TordeMex.EntityType)request.OwnerType,
                                Uow = uow
                            });
                // Commit runs only after the contact, the link and the owner have all been
                // registered.
                uow.Commit();

                // The returned contact is built from the new domain object, not echoed from the
                // request.
                return new AddContactResponse
                {
                    Success = true,
                    AddedContact = newContact.ConvertContact()
                };
            }
        }

        UpdateContactResponse IContactBusiness.UpdateContact(UpdateContactRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                ValidationHelper.EnsureFieldValid(request.Contact);

                // The loaded entity already carries the request's values when it is returned, so
                // registering it as changed saves those values.
                var contactInDb = GetContactToUpdate(request.Contact);

                uow.RegisterChanged(contactInDb, Repositories.ContactRepository);

                // This call is the only place where the contact's IsPrimary flag reaches the
                // owner's PrimaryContactId.
                UpdateOwner(new UpdateOwnerRequest
                            {
                                Contact = request.Contact,
                                OwnerId = request.OwnerId,
                                OwnerType = (TordeMex.EntityType)request.OwnerType,
                                Uow = uow
                            });
                uow.Commit();

                return new UpdateContactResponse
                {
                    Success = true,
                };
            }
        }

        DeleteContactResponse IContactBusiness.DeleteContact(DeleteContactRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // The search is filtered by both contact id and owner id, so a contact that exists
                // under a different owner is not found here.
                var contact = Repositories.ContactRepository.FindContactOwner(new FindContactRequest
                                                                                  {
                                                                                      ContactId = request.ContactId,
                                                                                      OwnerId = request.OwnerId
                                                                                  })
                                          .Records.FirstOrDefault();

                var contactOwner =
                    Repositories.ContactOwnerRepository.FindEntityContact(request.ContactId, request.OwnerId).Records.
                        FirstOrDefault();

                // This check follows both lookups, so a missing contact throws before anything is
                // registered for removal.
                if (contact == null)
                {
                    throw new ArgumentException("Contact could not be found.");
                }

                // The owner link is registered for removal before the contact itself.
                uow.RegisterRemoved(contactOwner, Repositories.ContactOwnerRepository);
                uow.RegisterRemoved(contact.Contact, Repositories.ContactRepository);
                uow.Commit();

                return new DeleteContactResponse
                {
                    Success = true,
                };
            }
        }

        #endregion

        #region IContactBusiness Members

        SetAsDefaultContactResponse IContactBusiness.SetAsDefaultContact(SetAsDefaultContactRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            var response = new SetAsDefaultContactResponse();

            response.Success = true;
            return response;
        }

        #endregion

        /// <summary>
        /// Creates an empty domain contact and fills it from the DTO through Convert.
        /// </summary>
        private IContact CreateNewContact(Contact source)
        {
            var result = new Domain.DomainObjects.Contact();
            source.Convert(result);

            return result;
        }

        private IEntityContact CreateNewContactOwner(AddContactRequest request)
        {
            return new EntityContact
            {
                EntityId = request.OwnerId,
                ContactId = request.Contact.Id,
                EntityType = request.OwnerType
            };
        }

        /// <summary>
        /// Reads every contact from All() and takes the first whose Id equals the DTO's Id. It then
        /// copies the DTO's fields onto that entity before returning it.
        /// </summary>
        private IContact GetContactToUpdate(Contact c)
        {
            var contactInDb = Repositories.ContactRepository.All().FirstOrDefault(x => x.Id.Equals(c.Id));

            if (contactInDb == null)
            {
                throw new ArgumentNullException("Contact could not be found");
            }

            c.Convert(contactInDb);

            return contactInDb;
        }

        #region Nested type: UpdateOwnerRequest

        /// <summary>
        /// Bundles the contact, the owner and the caller's unit of work, so that the owner update
        /// joins the caller's pending commit instead of committing on its own.
        /// </summary>
        private class UpdateOwnerRequest
        {
            #region Properties

            public Contact Contact { get; set; }

            public TordeMex.EntityType OwnerType { get; set; }

            public Guid OwnerId { get; set; }

            public UnitOfWork Uow { get; set; }

            #endregion
        }

        #endregion

        /// <summary>
        /// The owner type alone decides which repository is searched for OwnerId. Every supported
        /// branch registers its owner as changed.
        /// </summary>
        private void UpdateOwner(UpdateOwnerRequest request)
        {
            switch (request.OwnerType)
            {
                case TordeMex.EntityType.Customer:
                    UpdateCustomer(request);
                    break;
                case TordeMex.EntityType.Supplier:
                    UpdateSupplier(request);
                    break;
                default:
                    throw new NotSupportedException(string.Format("{0} not supported.", request.OwnerType.ToString()));
            }
        }

        /// <summary>
        /// The customer is looked up by OwnerId, and a missing customer throws ArgumentException.
        /// </summary>
        private void UpdateCustomer(UpdateOwnerRequest request)
        {
            //just update the Primary contact id of the customer

            var customerInDb =
                Repositories.CustomerRepository.FindCustomer(new FindCustomerRequest
                                                             {
                                                                 CustomerId = request.OwnerId
                                                             })
                            .Records.FirstOrDefault();

            if (customerInDb == null)
            {
                throw new ArgumentException("Customer could not be found.");
            }

            // Example: if contact C1 arrives with IsPrimary true and the customer's primary is C2,
            // the primary becomes C1. If C1 arrives with IsPrimary false and the primary is C1,
            // the primary is cleared to null. If the primary is C2, it stays C2.
            if (request.Contact.IsPrimary)
            {
                if (customerInDb.PrimaryContactId != request.Contact.Id)
                {
                    customerInDb.PrimaryContactId = request.Contact.Id;
                }
            }
            else
            {
                if (customerInDb.PrimaryContactId == request.Contact.Id)
                {
                    customerInDb.PrimaryContactId = null;
                }
            }

            // The customer is registered as changed even when neither branch altered
            // PrimaryContactId.
            request.Uow.RegisterChanged(customerInDb, Repositories.CustomerRepository);
        }

        /// <summary>
        /// Mirrors UpdateCustomer, but looks up the owner in the supplier repository by OwnerId.
        /// </summary>
        private void UpdateSupplier(UpdateOwnerRequest request)
        {
            //just update the Primary contact id of the supplier

            var supplierInDb =
                Repositories.SupplierRepository.FindSupplier(new FindSupplierRequest
                                                             {
                                                                 SupplierId = request.OwnerId
                                                             })
                            .Records.FirstOrDefault();

            if (supplierInDb == null)
            {
                throw new ArgumentException("Supplier could not be found.");
            }

            // The same three cases apply here as for customers: set the primary when the contact
            // is primary, clear it only when it pointed at this contact, and otherwise leave it
            // unchanged.
            if (request.Contact.IsPrimary)
            {
                if (supplierInDb.PrimaryContactId != request.Contact.Id)
                {
                    supplierInDb.PrimaryContactId = request.Contact.Id;
                }
            }
            else
            {
                if (supplierInDb.PrimaryContactId == request.Contact.Id)
                {
                    supplierInDb.PrimaryContactId = null;
                }
            }

            // As with customers, the supplier is registered as changed whether or not its primary
            // contact moved, and it is committed by the caller's Commit.
            request.Uow.RegisterChanged(supplierInDb, Repositories.SupplierRepository);
        }
    }
}
