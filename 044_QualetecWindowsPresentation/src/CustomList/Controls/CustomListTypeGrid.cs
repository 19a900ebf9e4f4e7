/*
 * The kinds of drop-down list that can be customised.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.CustomList;

namespace Qualetec.Windows.Presentation.CustomList.Controls
{
    /// <summary>
    /// The left-hand grid of the custom list screen; choosing a row here decides which entries are
    /// loaded.
    /// </summary>
    public class CustomListTypeGrid : GridControl<CustomListType>, ICustomListTypeGrid
    {
        public CustomListTypeGrid()
        {
            // The buttons are hidden, so types can only be selected here, never added or deleted.
            DisplayButtons = false;
            // Re-raises the inner grid's selection change with this grid as the sender.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;

        public CustomListType SelectedCustomListType { get { return Selected; } }
    }
}
