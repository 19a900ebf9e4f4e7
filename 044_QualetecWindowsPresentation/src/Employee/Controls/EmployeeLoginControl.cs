using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Employee.Controls
{
    /// <summary>
    /// The logins linked to the employee of the form it sits on, inactive ones too, as the Users screen lists them; Add gives the employee a login, Edit or a double click opens the login.
    /// </summary>
    public class EmployeeLoginControl : RecordTabGrid<UserCredential>
    {
        protected override IEnumerable<UserCredential> FindRecords(Guid ownerId)
        {
            var response = Agent.SecurityService.FindUser(new FindUserCredentialRequest { LinkGuid = ownerId, IncludeInActiveUser = true });
            return Result(response, response.Users);
        }

        public EmployeeLoginControl()
        {
            OpensRecords<IUserManager>(() => new UserCommandInfo { UserType = TordeMex.UserType.Employee, LinkGuid = OwnerId }, login => new UserCommandInfo { UniqueId = login.Id });
            GridResult.DataBindingComplete += (s, e) =>
            {
                if (GridResult.Columns.Contains("Password")) GridResult.Columns["Password"].Visible = false;
            };
        }
    }
}
