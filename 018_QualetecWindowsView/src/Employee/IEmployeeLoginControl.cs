/*
 * Describes an employee's login panel holding user name and password, raising LoginAction with a
 * ButtonType, and taking write-only switches and the user id.
 */
namespace Qualetec.Windows.View.Employee
{
    using System;

    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IEmployeeLoginControl : IPluginControl
    {
        event Action<ButtonType> LoginAction;

        bool AllowChangeLogin { set; }

        bool AllowChangeEmployeeRole { set; }

        bool RequiredField { set; }

        ButtonType LoginActionType { set; }

        Guid UserId { set; }

        string UserName { get; set; }

        string Password { get; set; }

        bool AllowLoginAction { set; }
    }
}
