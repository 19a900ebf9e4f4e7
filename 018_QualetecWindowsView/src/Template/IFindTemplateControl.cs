/*
 * Defines template search criteria, a template number and a description, with Search and Clear
 * events and a write-only switch that enables searching.
 */
using System;

namespace Qualetec.Windows.View.Template
{
    public interface IFindTemplateControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        string TemplateNumber { get; set; }
        string Description { get; set; }
        bool AllowSearch { set; }
    }

   
}
