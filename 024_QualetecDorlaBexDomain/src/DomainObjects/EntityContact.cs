/*
 * Serializable record linking a contact id to an entity id, with the entity's kind held as a plain
 * int. Its audit hook resolves an IEntityContactAuditor on every call and hands over itself, the
 * row state, the changed members and the session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Bamboo.Prevalence;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class EntityContact : DomainObject, IEntityContact, IAuditable
    {
        private Guid _contactId;
        private Guid _entityId;
        private int _entityType;

        public Guid ContactId
        {
            get { return _contactId; }
            set { _contactId = value; }
        }

        public Guid EntityId
        {
            get { return _entityId; }
            set { _entityId = value; }
        }

        public int EntityType
        {
            get { return _entityType; }
            set { _entityType = value; }
        }

        /// <summary>
        /// Explicit implementation, so callers reach it only through an IAuditable reference; the
        /// auditor is looked up on each call rather than cached.
        /// </summary>
        void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            var auditor = ServiceFactory.ServiceBlock.Resolve<IEntityContactAuditor>();
            auditor.Audit(this, state, modifiedMembers, session);
        }
    }
}
