/*
 * Stores links between entities and contacts in the prevalence system and finds them by contact id
 * and entity id. Inserts, updates and deletes are wrapped in the matching entity-contact commands
 * for the base repository. FindEntityContact builds a criteria Query for a private query command
 * and leaves the filtering to the base QueryCommand. All and Find both expose the context's
 * collection.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class EntityContactRepository : PrevalenceRepository<IEntityContact>, IEntityContactRepository
    {
        public EntityContactRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        {
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IEntityContact obj)
        {
            return new AddEntityContactCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IEntityContact obj)
        {
            return new UpdateEntityContactCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IEntityContact obj)
        {
            return new DeleteEntityContactCommand(obj);
        }

        public override IQueryable<IEntityContact> Find()
        {
            return QualetecContext.EntityContacts.AsQueryable();
        }

        public Domain.QueryResult<IEntityContact> FindEntityContact(Guid contactId, Guid entityId)
        {
            return ExecuteQuery(new EntityContactCommand(contactId, entityId));
        }

        public System.Linq.IQueryable<IEntityContact> All()
        {
            return QualetecContext.EntityContacts.AsQueryable();
        }

        private class EntityContactCommand : QueryCommand<IEntityContact>
        {
            public EntityContactCommand(Guid contactId, Guid entityId)
                : base(BuildQuery(contactId, entityId))
            {
            }

            /// <summary>
            /// Guid.Empty on either argument drops that condition, and with both empty the Query
            /// has no criteria.
            /// </summary>
            private static Query BuildQuery(Guid contactId, Guid entityId)
            {
                var query = new Query();
                if (entityId != Guid.Empty)
                {
                    query.AddQuery(new TheCriteria<Guid>(Operator.Equal) { Field = "EntityId", Value = entityId });
                }

                if (contactId != Guid.Empty)
                {
                    // The AndAlso connector goes in only when an EntityId condition precedes it.
                    // So both ids give EntityId = e, AndAlso, ContactId = c, while a contact id on
                    // its own gives just ContactId = c.
                    if (query.Any())
                    {
                        query.AddQuery(TheCriteria<string>.AndAlso());
                    }
                    query.AddQuery(new TheCriteria<Guid>(Operator.Equal) { Field = "ContactId", Value = contactId });
                }
                return query;
            }

            /// <summary>
            /// Reads QualetecSystem rather than the repository's context, because this is the
            /// source the query command filters.
            /// </summary>
            protected override IQueryable<IEntityContact> Find()
            {
                return QualetecSystem.EntityContacts.AsQueryable();
            }
        }
    }
}
