/*
 * Declares a role search panel whose only member is the Search event, with no criteria and no
 * Clear event.
 */
using System;

namespace Qualetec.Windows.View.Role
{
    public interface ISearchRoleControl
    {
        event EventHandler Search;
    }
}
