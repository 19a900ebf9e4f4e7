/*
 * Plugin note control with data binding: an optional owner id, subject, description and entry
 * date, plus write-only switches for showing the subject and date.
 */
using System;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Note
{
    public interface INoteControl : IPluginControl, IControlDataBinding
    {
        Guid? OwnerId { get; set; }
        string Subject { get; set; }
        string Description { get; set; }
        DateTime? DateEntered { get; set; }
        bool ShowSubject { set; }
        bool ShowDateEntered { set; }
    }
}
