/*
 * Defines a search control that exposes only a Search event, with no criteria fields.
 */
using System;

namespace Qualetec.Windows.View.User
{
    public interface ISearchUserControl
    {
        event EventHandler Search;
    }
}
