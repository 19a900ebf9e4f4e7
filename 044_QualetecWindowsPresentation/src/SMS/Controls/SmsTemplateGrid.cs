/*
 * The SMS template list.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    /// <summary>
    /// SMS template list. It re-raises the inner grid's selection change as SelectionChanged, with
    /// this control as sender, and exposes the selection as SelectedSMSTemplate.
    /// </summary>
    public class SmsTemplateGrid : GridControl<SmsTemplate>, ISmsTemplateGrid
    {
        public SmsTemplateGrid()
        {
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;

        public SmsTemplate SelectedSMSTemplate { get { return Selected; } }
    }
}
