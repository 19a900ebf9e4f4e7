/*
 * Bound grid of line items. Besides SelectionChanged, it raises LineItemChanged, AddTextHeading
 * and four reordering events. It exposes the single selected item, the selected, ticked and full
 * item sequences, and write-only switches for adding, editing received items, cost mode and
 * several display options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.Windows.View.LineItem
{
    public interface ILineItemGrid : IGridControl<DorlaBex.Service.Common.DTO.LineItem>, IControlDataBinding
    {
        event EventHandler SelectionChanged;
        /// <summary>
        /// An Action carrying the changed item itself, not an EventHandler with sender and args;
        /// the DTO name is qualified because LineItem is also this namespace.
        /// </summary>
        event Action<DorlaBex.Service.Common.DTO.LineItem> LineItemChanged;
        event EventHandler AddTextHeading;
        event EventHandler MoveUp;
        event EventHandler MoveDown;
        event EventHandler MoveTop;
        event EventHandler MoveBottom;
        DorlaBex.Service.Common.DTO.LineItem SelectedLineItem { get; }
        IEnumerable<DorlaBex.Service.Common.DTO.LineItem> SelectedLineItems { get; }
        IEnumerable<DorlaBex.Service.Common.DTO.LineItem> TickedLineItems { get; }
        IEnumerable<DorlaBex.Service.Common.DTO.LineItem> LineItems { get; }
        bool AllowAdd { set; }
        bool AllowEditReceivedItem { set; }
        bool IsCostLineItem { set; }
        bool DisplayTick { set; }
        bool DisplayReceive { set; }
        bool DisplayUpAndDown { set; }
        bool DisplayDiscount { set; }
        string ReceiveCaption { set; }
    }
}
