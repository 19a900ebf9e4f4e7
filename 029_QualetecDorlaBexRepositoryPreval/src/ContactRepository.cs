/*
 * Exposes contacts held in a prevalence engine as a repository. Inserts, updates and deletes are
 * turned into contact command objects, while reads go through private query command classes, one
 * per lookup. Each public Find method wraps its request in a query command and hands it to
 * ExecuteQuery. The command's Execute receives the system object, stores it in QualetecSystem,
 * builds a LINQ query from the system's collections, narrows it by the request, and returns the
 * records with a row count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Bamboo.Prevalence;
using System.Linq.Dynamic;

using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class ContactRepository : PrevalenceRepository<IContact>, IContactRepository
    {
        public ContactRepository(PrevalenceEngine context)
            : base(context)
        {

        }

        protected override ICommand CreateInsertCommand(IContact obj)
        {
            return new AddContactCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IContact obj)
        {
            return new UpdateContactCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IContact obj)
        {
            return new DeleteContactCommand(obj);
        }

        /// <summary>
        /// Find and All both return the whole Contacts collection unfiltered; any narrowing is left
        /// to the caller.
        /// </summary>
        public override IQueryable<IContact> Find()
        {
            return QualetecContext.Contacts.AsQueryable();
        }

        public IQueryable<IContact> All()
        {
            return QualetecContext.Contacts.AsQueryable();
        }

        #region Queries

        /// <summary>
        /// Pairs each contact with each owning entity link, so a contact linked to two owners
        /// yields two rows, each with its own primary flag.
        /// </summary>
        private class ContactOwnerQueryCommand : QueryCommand<ContactOwner>
        {
            FindContactRequest _request;

            public ContactOwnerQueryCommand(FindContactRequest request)
                : base(null as Query)
            {
                _request = request;
            }

            protected override IQueryable<ContactOwner> Find()
            {

                var q = from c in QualetecSystem.Contacts
                        join ec in QualetecSystem.EntityContacts
                        on c.Id equals ec.ContactId
                        select new ContactOwner
                        {
                            Owner = ec,
                            Contact = c,
                            IsPrimaryContact = f_IsPrimaryContact(ec.EntityId, ec.ContactId, ec.EntityType)
                        };

                return q.AsQueryable();
            }

            public override object Execute(object system)
            {
                // This must be set before Find, because Find reads its collections from
                // QualetecSystem; if system is not a DorlaBexSystem, the cast yields null.
                QualetecSystem = system as DorlaBexSystem;

                var query = Find();

                // A Guid.Empty id, like a null IsPrimary, means no filter on that field; for
                // example, ContactId empty, OwnerId X and IsPrimary null keeps every contact link
                // owned by X.
                if (_request.ContactId != Guid.Empty)
                {
                    query = query.Where(q => q.Contact.Id.Equals(_request.ContactId));
                }

                if (_request.OwnerId != Guid.Empty)
                {
                    query = query.Where(q => q.Owner.EntityId.Equals(_request.OwnerId));
                }

                if (_request.IsPrimary != null)
                {
                    query = query.Where(q => q.IsPrimaryContact == _request.IsPrimary.Value);
                }

                // TotalRows counts every filtered row with no paging applied, and Records stays a
                // deferred query, so it is evaluated again, including the primary lookups, when
                // the caller enumerates it.
                return new QueryResult<ContactOwner>()
                {
                    Records = query,
                    TotalRows = query.Count()
                };
            }

            /// <summary>
            /// Returns true only when the owning customer or supplier names this contact as its
            /// primary contact. A null PrimaryContactId becomes Guid.Empty through
            /// GetValueOrDefault, so it matches no contact with a real id.
            /// </summary>
            private bool f_IsPrimaryContact(Guid entityId, Guid contactId, int entityType)
            {
                bool isPrimary = false;

                switch ((TordeMex.EntityType)entityType)
                {
                    case TordeMex.EntityType.Customer:
                        isPrimary = QualetecSystem.Customers.FirstOrDefault(c => c.Id == entityId && c.PrimaryContactId.GetValueOrDefault() == contactId) != null;
                        break;
                    case TordeMex.EntityType.Supplier:
                        isPrimary = QualetecSystem.Suppliers.FirstOrDefault(s => s.Id == entityId && s.PrimaryContactId.GetValueOrDefault() == contactId) != null;
                        break;
                    default:
                        throw new NotSupportedException(string.Format("f_IsPrimaryContact {0}", ((TordeMex.EntityType)entityType).ToString()));
                }

                return isPrimary;
            }
        }

        /// <summary>
        /// Contacts as IContact
        /// </summary>
        private class ContactQueryCommand : QueryCommand<IContact>
        {
            public ContactQueryCommand(FindContactRequest request)
                : base(BuildQuery(request))
            { }

            /// <summary>
            /// Builds criteria handed to the base class rather than filtering here: a non-empty
            /// ContactId adds an equality test on the Id field, and an empty ContactId leaves the
            /// Query without criteria.
            /// </summary>
            private static Query BuildQuery(FindContactRequest request)
            {
                Query query = new Query();

                if (request.ContactId != Guid.Empty)
                    query.AddQuery(new TheCriteria<Guid>(Operator.Equal) { Field = "Id", Value = request.ContactId });

                return query;
            }

            protected override IQueryable<IContact> Find()
            {
                return QualetecSystem.Contacts.AsQueryable();
            }
        }

        /// <summary>
        /// This contact query retrieves the contact details required to populate a select list for contact selection.
        /// IMPORTANT The source is actually the Contact Owner not the Contact
        /// </summary>
        private class FindContactNameSummaryQuery : QueryCommand<EntitySummaryName>
        {
            FindEntitySummaryNameRequest request;

            public FindContactNameSummaryQuery(FindEntitySummaryNameRequest request)
                : base(null as Query)
            {
                this.request = request;
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                var paging = request.Paging;
                int totalRows = 0;

                var query = Find();


                // Rows come from the contact-owner join, so ParentId is the owning entity id, and
                // filtering on it lists the contacts linked to one owner.
                if (request.ParentId != Guid.Empty)
                {
                    query = query.Where(q => q.ParentId == request.ParentId);
                }


                // TotalRows is counted before Skip and Take so it reports the full size; with 25
                // matching rows, Skip 20 and Take 10 give 5 records and TotalRows 25. Without
                // paging, every row is returned but TotalRows stays 0.
                if (paging != null)
                {
                    totalRows = query.Count();
                    query = query.Skip(paging.Skip).Take(paging.Take);
                }
                return new QueryResult<EntitySummaryName>()
                {
                    Records = query,
                    TotalRows = totalRows
                };
            }

            protected override IQueryable<EntitySummaryName> Find()
            {
                var query = from c in QualetecSystem.Contacts
                            join ec in QualetecSystem.EntityContacts
                            on c.Id equals ec.ContactId
                            select new EntitySummaryName
                            {
                                Id = c.Id,
                                ParentId = ec.EntityId,
                                Description = string.Format("{0} {1}", c.FirstName, c.LastName),
                                Phone = c.Phone == null ? "" : c.Phone.ToString(),
                                Mobile = c.Mobile == null ? "" : c.Mobile.ToString(),
                                Email = c.Email
                            };
                return query.AsQueryable();
            }
        }

        /// <summary>
        /// This contact query retrieves the contact details by combining employees, customers,
        /// suppliers and contacts into a single list of active contact summaries.
        /// </summary>
        private class FindEntitiesAsContactQuery : QueryCommand<ContactSummary>
        {
            FindContactSummaryRequest request;
            public FindEntitiesAsContactQuery(FindContactSummaryRequest request)
                : base(null as Query)
            {
                this.request = request;
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                int totalRows = 0;
                var paging = request.Paging;

                var query = Find();
                // Customers and Contacts are given IsActive true in Find, so this filter only
                // drops inactive employees and suppliers.
                query = query.Where(q => q.IsActive); // Only active

                // Same paging rule as the name summary query: TotalRows is the active count before
                // Skip and Take, and stays 0 when Paging is null.
                if (paging != null)
                {
                    totalRows = query.Count();
                    query = query.Skip(paging.Skip).Take(paging.Take);
                }

                return new QueryResult<ContactSummary>()
                {
                    Records = query,
                    TotalRows = totalRows
                };
            }

            protected override IQueryable<ContactSummary> Find()
            {

                // The four projections use the same property names, types and order, so they share
                // one anonymous type and Union can combine them. Union removes rows equal in every
                // property; because ContactType differs per source, rows from different sources
                // are never merged, only identical rows within one source.
                var query = QualetecSystem.Employees
                    .Select(e => new { Id = e.Id, ContactName = e.FirstName + " " + e.LastName, Email = e.Email, Mobile = e.Mobile, IsActive = e.IsActive, ContactType = "Employee" })
                        .Union(QualetecSystem.Customers.Select(c => new { Id = c.Id, ContactName = c.CustomerName, Email = c.Email, Mobile = c.Mobile, IsActive = true, ContactType = "Customer" }))
                        .Union(QualetecSystem.Suppliers.Select(s => new { Id = s.Id, ContactName = s.CompanyName, Email = s.Email, Mobile = s.Mobile, IsActive = s.IsActive, ContactType = "Supplier" }))
                        .Union(QualetecSystem.Contacts.Select(c => new { Id = c.Id, ContactName = c.FirstName + " " + c.LastName, Email = c.Email, Mobile = c.Mobile, IsActive = true, ContactType = "Contact" }))
                        .Select(e => new ContactSummary { Id = e.Id, ContactName = e.ContactName, EmailAddress = e.Email, Mobile = e.Mobile, IsActive = e.IsActive, ContactType = e.ContactType });

                return query.AsQueryable();
            }
        }

        #endregion


        /// <summary>
        /// Each public query method wraps its request in the matching private command and returns
        /// what ExecuteQuery yields for it.
        /// </summary>
        public QueryResult<ContactOwner> FindContactOwner(FindContactRequest request)
        {
            return ExecuteQuery<ContactOwner>(new ContactOwnerQueryCommand(request));
        }

        public QueryResult<IContact> FindContact(FindContactRequest request)
        {
            return ExecuteQuery<IContact>(new ContactQueryCommand(request));
        }

        public QueryResult<EntitySummaryName> FindContactNameSummary(FindEntitySummaryNameRequest request)
        {
            return ExecuteQuery<EntitySummaryName>(new FindContactNameSummaryQuery(request));
        }

        public QueryResult<ContactSummary> FindEntitiesAsContact(FindContactSummaryRequest request)
        {
            return ExecuteQuery<ContactSummary>(new FindEntitiesAsContactQuery(request));
        }
    }
}
