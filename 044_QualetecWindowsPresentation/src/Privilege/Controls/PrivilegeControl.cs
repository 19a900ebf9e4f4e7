using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Privilege.Controls
{
    /// <summary>
    /// The privileges granted to the role of the form it sits on.
    /// </summary>
    public class PrivilegeControl : RecordTabGrid<SecurityGroupPrevilege>
    {
        protected override IEnumerable<SecurityGroupPrevilege> FindRecords(Guid ownerId)
        {
            var response = Agent.SecurityService.FindGroupPrivilege(new FindSecurityGroupPrivilegeRequest { SecurityGroupId = ownerId });
            return Result(response, response.SecurityGroupPrevileges);
        }
    }
}
