/*
 * Declares the template editor with a bound name, message text and a ListField event.
 */
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsTemplateControl
    {
        event EventHandler ListField;

        [DataObjectField(false)]
        string TemplateName { get; set; }

        string Message { get; set; }

        void InitialFocus();
    }
}
