using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Employee.Controls
{
    /// <summary>
    /// The logins linked to the employee of the form it sits on.
    /// </summary>
    public class EmployeeLoginControl : RecordTabGrid<UserCredential>
    {
        protected override IEnumerable<UserCredential> FindRecords(Guid ownerId)
        {
            var response = Agent.SecurityService.FindUser(new FindUserCredentialRequest { LinkGuid = ownerId });
            return Result(response, response.Users);
        }

        public EmployeeLoginControl()
        {
            GridResult.DataBindingComplete += (s, e) =>
            {
                if (GridResult.Columns.Contains("Password")) GridResult.Columns["Password"].Visible = false;
            };
        }
    }
}
