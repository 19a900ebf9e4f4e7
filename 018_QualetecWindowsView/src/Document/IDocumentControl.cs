/*
 * Describes a document editor with file name, document name and description, and a browse event.
 */
using System;

namespace Qualetec.Windows.View.Document
{
    public interface IDocumentControl
    {
        event EventHandler BrowseFile;

        string FileName { get; set; }

        string DocumentName { get; set; }

        string Description { get; set; }

    }
}
