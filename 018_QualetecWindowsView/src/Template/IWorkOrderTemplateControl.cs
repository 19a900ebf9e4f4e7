/*
 * Defines the work order template editor. It holds a number, description and memo, embeds a
 * line-item grid, and receives totals and the tax type as write-only values.
 */
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.View.Template
{
    public interface IWorkOrderTemplateControl
    {
        /// <summary>
        /// DataObjectField(false) marks the property as a data field that is not a primary key.
        /// </summary>
        [DataObjectField(false)]
        string WorkOrderNumber { get; set; }

        [DataObjectField(false)]
        string Description { get; set; }

        [DataObjectField(false)]
        string Memo { get; set; }

        ILineItemGrid LineItemsControl { get; }

        [DataObjectField(false)]
        decimal Subtotal { set; }

        [DataObjectField(false)]
        decimal TaxTotal { set; }

        /// <summary>
        /// Total and TaxType carry no DataObjectField attribute, unlike Subtotal and TaxTotal.
        /// </summary>
        decimal Total { set; }

        string TaxType { set; }

        event ButtonClickEventHandler GridActionClick;
    }
}
