/*
 * Declares the paged quote list, a grid of QuoteSummary rows that supports cross-thread invoke
 * through ISynchronizeInvoke and raises accept, reject and duplicate events for the row in
 * SelectedQuote.
 */
using System;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Quote
{
    public interface IQuoteGrid : IGridControl<QuoteSummary>, ISynchronizeInvoke, IControlDataBinding, IPagedControl
    {
        event EventHandler SelectionChanged;

        event EventHandler RejectQuote;

        event EventHandler AcceptQuote;

        event EventHandler Duplicate;

        QuoteSummary SelectedQuote { get; }

        /// <summary>
        /// Setter-only switches for the three row actions.
        /// </summary>
        bool AllowAcceptQuote { set; }

        bool AllowRejectQuote { set; }

        bool AllowDuplicate { set; }
    }
}
