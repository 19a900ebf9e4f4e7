/*
 * Add-line-item form with Custom and Normal events, an AddMode getter and setter, a grid of
 * selected line items and the line item editing control.
 */
using System;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.Windows.View.LineItem
{
    public interface IAddLineItemView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        event EventHandler Custom;
        event EventHandler Normal;
        ISelectedControl<DorlaBex.Service.Common.DTO.LineItem> SelectedGrid { get; }
        ILineItemControl LineItemControl { get; }
        LineItemMode AddMode { get; set; }
    }

    /// <summary>
    /// The explicit values fix Product at 0 and Custom at 1, even if the members are reordered.
    /// </summary>
    public enum LineItemMode
    {
        Product = 0,
        Custom = 1
    }
}
