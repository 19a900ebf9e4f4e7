/*
 * Turns saved user credential changes into audit entries. Audit casts the object and routes Added
 * and Modified rows to a helper, and each helper files its entries under the user type through the
 * inherited Audit overload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Auditor
{
    public class UserAuditor : Auditor, IUserAuditor
    {
        /// <summary>
        /// Any other row state, such as Deleted, falls through the switch and records nothing.
        /// </summary>
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            IUserCredential user = obj as IUserCredential;

            switch (state)
            {
                case DataRowState.Added:
                    AuditAddUserCredential(user, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedUserCredential(user, session, modifiedMembers);
                    break;
            }
        }

        void AuditAddUserCredential(IUserCredential user, IApplicationSession session)
        {
            // LinkGuid wins when it has a value, so a linked credential is audited under that id
            // rather than its own Id.
            var userId = user.LinkGuid ?? user.Id;

            // add
            Audit(session, "New login created", TordeMex.AuditableType.User, userId);
        }

        void AuditModifiedUserCredential(IUserCredential user, IApplicationSession session, List<IModifiedMemberInfo> modifiedMembers)
        {
            var userId = user.LinkGuid ?? user.Id;

            // Only UserName and Password changes produce entries; the new name is read from the
            // user itself, and the password message carries no value.
            foreach (var member in modifiedMembers)
            {
                if (member.Member.Equals("UserName"))
                    // Modified username
                    Audit(session, String.Format("User name changed to {0}", user.UserName), TordeMex.AuditableType.User, userId);

                else if (member.Member.Equals("Password"))
                    // modified
                    Audit(session, "Password has been changed", TordeMex.AuditableType.User, userId);
            }
        }
    }
}
