/*
 * Defines a bindable grid of quote templates that reports selection changes and requests to create
 * a new quote.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Template
{
    public interface IQuoteTemplateGrid :IGridControl<QuoteTemplate>,IControlDataBinding
    {
       event EventHandler SelectionChanged;

       event EventHandler CreateNewQuote;

       QuoteTemplate SelectedQuoteTemplate { get;}
       /// <summary>
       /// Write-only switch that enables the create-quote action.
       /// </summary>
       bool AllowCreateNewQuote { set;}
    }
}
