/*
 * Records contact creation and edits as audit entries against the contact. Added writes a single
 * "created" entry. Modified writes one entry for each changed member that is first name, last
 * name, phone, mobile or email. Other members and other row states, including Deleted, produce
 * nothing.
 */
using System.Collections.Generic;
using System.Data;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Auditor
{
    public class ContactAuditor : Auditor, IContactAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // A non-IContact object makes contact null, so the handlers throw when they read its
            // fields.
            var contact = obj as IContact;
            switch (state)
            {
                case DataRowState.Added:
                    AuditContactOnAdd(contact, session);
                    break;
                case DataRowState.Modified:
                    AuditContactOnModified(contact, modifiedMembers, session);
                    break;
                default:
                    break;
            }
        }

        private void AuditContactOnAdd(IContact contact, IApplicationSession session)
        {
            // The name is taken from the contact's current FirstName and LastName values.
            Audit(session, string.Format("Contact {0} {1} created", contact.FirstName, contact.LastName), TordeMex.AuditableType.Contact,
                 contact.Id);
        }

        private void AuditContactOnModified(IContact contact, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // One entry per recognised member, so editing both names in one save writes two
            // entries.
            foreach (var m in modifiedMembers)
            {
                // Unlike the company and customer auditors, unrecognised members fall through
                // every branch and are skipped rather than logged with a blank label.
                if (m.Member.Equals("FirstName"))

                    Audit(session, string.Format("First name changed to {0}", m.CurrentValue), TordeMex.AuditableType.Contact,
                 contact.Id);
                else if (m.Member.Equals("LastName"))
                    Audit(session, string.Format("Last name changed to {0}", m.CurrentValue), TordeMex.AuditableType.Contact,
                contact.Id);
                else if (m.Member.Equals("Phone"))
                    Audit(session, string.Format("Phone changed to {0}", m.CurrentValue), TordeMex.AuditableType.Contact,
                 contact.Id);
                else if (m.Member.Equals("Mobile"))
                    Audit(session, string.Format("Mobile changed to {0}", m.CurrentValue), TordeMex.AuditableType.Contact,
                 contact.Id);
                else if (m.Member.Equals("Email"))
                    Audit(session, string.Format("Email changed to {0}", m.CurrentValue), TordeMex.AuditableType.Contact,
                 contact.Id);
            }
        }
    }
}
