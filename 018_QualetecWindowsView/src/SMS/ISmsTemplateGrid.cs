/*
 * Declares the data-bound SmsTemplate grid with a selection event and the currently selected
 * template.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsTemplateGrid : IGridControl<SmsTemplate>, ISynchronizeInvoke, IControlDataBinding
    { 
        event EventHandler SelectionChanged;

        SmsTemplate SelectedSMSTemplate { get; }
    }
}
