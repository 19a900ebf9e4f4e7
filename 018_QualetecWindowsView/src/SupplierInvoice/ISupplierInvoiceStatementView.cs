/*
 * Declares the supplier statement search form. Criteria are an optional supplier id and an
 * outstanding-only flag, Search is raised on request, and DataNeeded hands subscribers a list of
 * FinanceSummary. Results go to an untyped DataSource alongside a setter-only outstanding total.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.SupplierInvoice
{
    public interface ISupplierInvoiceStatementView : ISearchView, 
                                                    IView,
                                                    IFormHandler, 
                                                    ISuspendEvents, 
                                                    ICustomPropertyHandler,
                                                    ICustomActionHandler
    { 
        event EventHandler Search;

        event Action<List<FinanceSummary>> DataNeeded;

        Nullable<Guid> SupplierId { get; set; }

        bool OutstandingOnly { get; set; }

        /// <summary>
        /// Typed as object, so any bindable source can be assigned, and readers must cast it.
        /// </summary>
        object DataSource { get; set; }

        decimal TotalOutstanding { set; }

        /// <summary>
        /// An int-to-int dictionary that can be read or replaced whole.
        /// </summary>
        Dictionary<int, int> Periode { get; set; }
    }
}
