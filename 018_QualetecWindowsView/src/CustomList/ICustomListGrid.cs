/*
 * Describes a bindable grid of CustomList rows tied to a list type id, raising selection, button,
 * adding and disposal events.
 */
using System;

using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;

using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.CustomList
{
    using CustomList = Qualetec.DorlaBex.Service.Common.DTO.CustomList;
    /// <summary>
    /// Here CustomList resolves through the alias above to the DTO type, not to the enclosing
    /// namespace of the same name.
    /// </summary>
    public interface ICustomListGrid : IGridControl<CustomList>, IControlDataBinding
    {
        event EventHandler SelectionChanged;
        event ButtonClickEventHandler ButtonClick;

        event EventHandler Adding;
        event EventHandler Disposed;

        int CustomListTypeId { get; set; }

        CustomList SelectedCustomList { get; }

        /// <summary>
        /// RaiseAdding lets outside code fire Adding, since C# only lets the declaring class raise
        /// an event directly.
        /// </summary>
        void RaiseAdding();
    }
}
