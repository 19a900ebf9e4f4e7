/*
 * Declares the role detail panel with read/write name, description and active flag, plus a
 * setter-only edit switch.
 */
namespace Qualetec.Windows.View.Role
{
    public interface IDetailRoleControl
    {
        string RoleName { get; set; }

        string Description { get; set; }

        bool IsActive { get; set; }

        bool AllowEdit { set; }

        void InitialFocus();
    }
}
