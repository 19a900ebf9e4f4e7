/*
 * Defines a bindable grid of security groups for one user. It exposes the ticked groups, a dirty
 * flag and the selected group.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.User
{
    public interface IUserRoleControl : IGridControl<SecurityGroup>,IControlDataBinding
    {
        Guid UserId { get; set;}
        /// <summary>
        /// Returns the groups currently ticked, as an enumerable rather than an array.
        /// </summary>
        IEnumerable<SecurityGroup> GetTickedSecurityGroup();

        bool IsDirty { get;}

        SecurityGroup SelectedSecurityGroup { get;}

        /// <summary>
        /// Takes the ids of the groups the user already belongs to, so the grid can mark them.
        /// </summary>
        void SetSelectedUserRole(Guid[] userSecurityGroupIds);
    }
}
