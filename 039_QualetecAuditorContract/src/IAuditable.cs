/*
 * An auditable object audits itself when given its DataRowState, the list of modified members and
 * the current IApplicationSession.
 */
using System.Collections.Generic;
using System.Data;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Auditor.Contract
{
    public interface IAuditable
    {
        void Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session);
    }
}
