/*
 * Declares the grid of SecurityGroup rows, exposing the currently selected role.
 */
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Role
{
    public interface IRoleGrid : IGridControl<SecurityGroup>, ISynchronizeInvoke, IControlDataBinding
    {
        SecurityGroup SelectedRole { get; }
    }
}
