/*
 * The file to attach, its name and description; Browse asks the presenter to pick the file.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Document;

namespace Qualetec.Windows.Presentation.Document.Controls
{
    public class DocumentControl : FieldControl, IDocumentControl
    {
        private readonly TextBox _file, _name, _description;

        public DocumentControl()
        {
            _file = TextField("File");
            // Read-only, so the path is not typed in; it is set through FileName, for example by
            // the presenter after Browse.
            _file.ReadOnly = true;
            // The Browse button is placed as a field with an empty caption.
            var browse = Field("", new Button { Text = "&Browse..." });
            // Raises BrowseFile with this control as the sender; nothing happens if no handler is
            // attached.
            browse.Click += (s, e) => { if (BrowseFile != null) BrowseFile(this, e); };
            _name = TextField("Name");
            _description = TextField("Description");
        }

        public event EventHandler BrowseFile;

        /// <summary>
        /// These properties pass straight through to the text boxes, with no trimming or checks.
        /// </summary>
        public string FileName { get { return _file.Text; } set { _file.Text = value; } }
        public string DocumentName { get { return _name.Text; } set { _name.Text = value; } }
        public string Description { get { return _description.Text; } set { _description.Text = value; } }
    }
}
