/*
 * Declares SMS template search by name, with Search and Clear events.
 */
using System;

namespace Qualetec.Windows.View.SMS
{
    public interface IFindTemplateControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        string TemplateName { get; set; }
    }
}
