/*
 * An SMS template's name and message; Fields shows the merge-field library (or asks for it, when a
 * presenter listens).
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Template.Forms;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    /// <summary>
    /// Edits an SMS template's name and message, with a Fields button that opens the merge-field
    /// library.
    /// </summary>
    public class SmsTemplateControl : FieldControl, ISmsTemplateControl
    {
        private readonly TextBox _name, _message;

        public SmsTemplateControl()
        {
            _name = TextField("Template");
            _message = Field("Message", new TextBox { Multiline = true, Height = 120 });
            var fields = Field("", new Button { Text = "&Fields..." });
            // A presenter listening on ListField takes over the button; otherwise each click opens
            // a new, non-modal library form.
            fields.Click += (s, e) => { if (ListField != null) ListField(this, e); else { var library = new FieldLibraryForm(); library.PrepareView(); library.Show(); } };
        }

        public event EventHandler ListField;

        public string TemplateName { get { return _name.Text; } set { _name.Text = value; } }
        public string Message { get { return _message.Text; } set { _message.Text = value; } }

        public void InitialFocus()
        {
            _name.Focus();
        }
    }
}
