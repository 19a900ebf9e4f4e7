/*
 * The entries of one custom list; Add raises Adding.
 */
using System;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.CustomList;

namespace Qualetec.Windows.Presentation.CustomList.Controls
{
    /// <summary>
    /// Lists one type's entries and passes the inner grid's selection changes on with itself as the
    /// sender.
    /// </summary>
    public class CustomListGrid : GridControl<DorlaBex.Service.Common.DTO.CustomList>, ICustomListGrid
    {
        public CustomListGrid()
        {
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
            // Turns the Add button into Adding. Other button types go to any other ButtonClick
            // subscriber, such as CustomListControl's delete handling.
            ButtonClick += (s, t, e) => { if (t == ButtonType.Add) RaiseAdding(); };
        }

        public event EventHandler SelectionChanged;
        public event EventHandler Adding;

        /// <summary>
        /// Set by CustomListControl when the selected type changes, and read back for new entries
        /// and the detail pane.
        /// </summary>
        public int CustomListTypeId { get; set; }
        public DorlaBex.Service.Common.DTO.CustomList SelectedCustomList { get { return Selected; } }

        public void RaiseAdding()
        {
            if (Adding != null) Adding(this, EventArgs.Empty);
        }
    }
}
