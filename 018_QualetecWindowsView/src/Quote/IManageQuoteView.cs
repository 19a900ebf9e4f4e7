/*
 * The quote management form is a search view that exposes its criteria control and quote grid. It
 * raises reject, accept and duplicate events and takes write-only flags enabling edit, delete,
 * accept, reject and duplicate.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.Quote {
  public interface IManageQuoteView : ISearchView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler {
    event EventHandler RejectQuote;
    event EventHandler AcceptQuote;
    event EventHandler Duplicate;

    IFindQuoteControl FindQuoteControl { get; }

    IQuoteGrid QuoteGrid { get; }

    bool AllowEdit { set; }
    bool AllowDelete { set; }
    bool AllowAcceptQuote { set; }
    bool AllowRejectQuote { set; }
    bool AllowDuplicate { set; }
  }
}
