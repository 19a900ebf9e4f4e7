/*
 * Customer statement search form holding an optional customer id and an outstanding-only flag
 * alongside a Search event. Results bind through an untyped DataSource, the outstanding total is
 * write-only, DataNeeded hands over a list of finance summaries, and Periode maps int to int.
 */
using System;
using System.Collections.Generic;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.Invoice
{
    public interface IInvoiceStatementView : ISearchView, IFormHandler,ISuspendEvents,ICustomPropertyHandler,ICustomActionHandler
    {
        event EventHandler Search;
        event Action<List<FinanceSummary>> DataNeeded;
        Guid? CustomerId { get; set; }
        bool OutstandingOnly { get; set; }
        object DataSource { get; set; }
        decimal TotalOutstanding { set; }
        Dictionary<int, int> Periode { get; set; }
    }
}
