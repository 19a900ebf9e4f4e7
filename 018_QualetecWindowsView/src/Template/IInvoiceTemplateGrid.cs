/*
 * Defines a bindable grid of invoice templates that reports selection changes and requests to
 * create an invoice from a template.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Template
{
    public interface IInvoiceTemplateGrid : IGridControl<InvoiceTemplate>,IControlDataBinding
    {
        event EventHandler SelectionChanged;

        /// <summary>
        /// There are two separate events, one for a normal invoice and one for a cash invoice.
        /// DisplayCreateNewCashInvoice controls whether the cash action is offered.
        /// </summary>
        event EventHandler CreateNewInvoice;
        event EventHandler CreateNewCashInvoice;

        InvoiceTemplate SelectedInvoiceTemplate { get;}
        bool AllowCreateNewInvoice { set;}
        bool DisplayCreateNewCashInvoice { set;}
    }
}
