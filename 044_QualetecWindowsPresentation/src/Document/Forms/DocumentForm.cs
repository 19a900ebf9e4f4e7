/*
 * Add/edit document.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Document.Controls;
using Qualetec.Windows.View.Document;

namespace Qualetec.Windows.Presentation.Document.Forms
{
    /// <summary>
    /// Names DocumentFormBuilder as this form's builder; that builder creates this form for every
    /// request.
    /// </summary>
    [AutoFormSettings(Title = "Document", FormBuilder = typeof(DocumentFormBuilder))]
    public class DocumentForm : ModeForm, IDocumentView
    {
        private readonly DocumentControl _document;

        public DocumentForm()
        {
            // The single document control is the form's only part.
            _document = Part("Document", new DocumentControl());
        }

        public IDocumentControl Document { get { return _document; } }
    }
}
