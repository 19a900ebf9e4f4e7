/*
 * Describes a composite of a list-type grid, a list grid and a detail editor, with a write-only
 * selection switch.
 */
using System;

namespace Qualetec.Windows.View.CustomList
{
    public interface ICustomListControl
    {
        event EventHandler Disposed;

        ICustomListTypeGrid CustomListType { get; }

        ICustomListGrid CustomList { get; }

        ICustomListDetail CustomListDetail { get; }

        bool AllowSelection { set; }
    }
}
