/*
 * Describes a bindable grid of CustomListType rows that reports selection changes and disposal and
 * exposes the selected type.
 */
using System;
using Qualetec.Windows.Interfaces;

using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.CustomList
{
    public interface ICustomListTypeGrid : IGridControl<CustomListType>, IControlDataBinding
    {
        event EventHandler SelectionChanged;
        event EventHandler Disposed;

        CustomListType SelectedCustomListType { get; }
    }
}
