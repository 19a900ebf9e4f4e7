/*
 * Base grid contract: ISynchronizeInvoke lets callers marshal calls to the grid's thread,
 * CreateSource builds its bindable list, and CurrentRow takes a row's Guid.
 */
namespace Qualetec.Windows.View
{
    using System;

    using Qualetec.Windows.Controls;

    public interface IGridControl<SourceValue> : System.ComponentModel.ISynchronizeInvoke
    {
        void SelectFirstRow();

        System.Guid CurrentRow { set; }

        AsyncBindingList<SourceValue> CreateSource();

        bool AllowEdit { set; }

        bool AllowDelete { set; }
    }
}
