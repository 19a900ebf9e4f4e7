/*
 * Grid of note summaries for a settable owner id that raises button click, double-click and
 * DisplayNote events; AllowDisplayNote is write-only.
 */
using System;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls.Button;


namespace Qualetec.Windows.View.Note
{
    public interface INoteGrid :IGridControl<NoteSummary>, IDisplayNote
    {
        event ButtonClickEventHandler ButtonClick;
        event EventHandler DoubleClick;
        bool AllowDisplayNote { set; }
        Guid OwnerId { get; set; }
        NoteSummary SelectedNote { get; }
    }

}
