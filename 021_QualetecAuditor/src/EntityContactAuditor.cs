/*
 * Audits the adding and removing of contacts linked to another entity. The log entry is filed
 * under the owning entity, with EntityType translated to an auditable type and EntityId as the id,
 * not under the contact. The contact is named by a repository lookup. Modified and other row
 * states produce no entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;

namespace Qualetec.Auditor
{
    public class EntityContactAuditor : Auditor, IEntityContactAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // Each handler casts obj itself; a non-IEntityContact object arrives as null and
            // throws when its fields are read.
            switch(state)
            {
                case DataRowState.Added:
                    AuditEntityContactOnAdd(obj as IEntityContact,session);
                    break;
                case DataRowState.Deleted:
                    AuditEntityContactOnDelete(obj as IEntityContact,session);
                    break;
                default:
                    break;
            }
        }

        private void AuditEntityContactOnDelete(IEntityContact contact, IApplicationSession session)
        {
            Audit(session, string.Format("Contact {0} deleted", GetContactName(contact.ContactId)), GetAuditableType(contact.EntityType),contact.EntityId);
        }

        private void AuditEntityContactOnAdd(IEntityContact entityContact, IApplicationSession session)
        {
            Audit(session, string.Format("Contact {0} added", GetContactName(entityContact.ContactId)),GetAuditableType(entityContact.EntityType),entityContact.EntityId);
        }

        /// <summary>
        /// Only company, customer, supplier and insurance company owners are mapped. Any other
        /// entity type throws NotSupportedException out of Audit before an entry is written.
        /// </summary>
        private TordeMex.AuditableType GetAuditableType(int entityType)
        {
            switch ((TordeMex.EntityType)entityType)
            {
                case TordeMex.EntityType.Company:
                    return TordeMex.AuditableType.Company;
                    case TordeMex.EntityType.Customer:
                    return TordeMex.AuditableType.Customer;
                case TordeMex.EntityType.Supplier:
                    return TordeMex.AuditableType.Supplier;
                case TordeMex.EntityType.InsuranceCompany:
                    return TordeMex.AuditableType.InsuranceCompany;
                default:
                    // For a number with no EntityType name, Enum.GetName returns null, so the
                    // message reads "entity type: ".
                    throw new NotSupportedException(string.Format("entity type: {0}", Enum.GetName(typeof(TordeMex.EntityType), entityType)));
            }
        }

        private string GetContactName(Guid contactId)
        {
            // A contact id that matches no contact gives "", so the entry reads "Contact  added"
            // or "Contact  deleted" with a double space.
            var contact = Repositories.ContactRepository.All().FirstOrDefault(c => c.Id == contactId);
            if (contact == null)
                return "";
            return string.Format("{0} {1}", contact.FirstName, contact.LastName);
        }
    }
}
