/*
 * The recipients picked so far; the buttons add the selected contacts to To or Cc.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Email;

namespace Qualetec.Windows.Presentation.Email.Controls
{
    /// <summary>
    /// Lays out two button-and-text-box pairs, To and Cc, on the base field layout. A button click
    /// only raises its event, and the sender is this control rather than the button. MailTo and
    /// MailCc read and write the text boxes directly, so filling them is up to whoever handles the
    /// two events.
    /// </summary>
    public class EmailSelectedContactControl : FieldControl, IEmailSelectedContactControl
    {
        private readonly TextBox _to, _cc;

        public EmailSelectedContactControl()
        {
            var to = Field("", new Button { Text = "&To ->" });
            to.Click += (s, e) => { if (ContactSelectedTo != null) ContactSelectedTo(this, e); };
            _to = TextField("To");
            var cc = Field("", new Button { Text = "&Cc ->" });
            cc.Click += (s, e) => { if (ContactSelectedCc != null) ContactSelectedCc(this, e); };
            _cc = TextField("Cc");
            Height = 130;
        }

        public event EventHandler ContactSelectedTo;
        public event EventHandler ContactSelectedCc;

        public string MailTo { get { return _to.Text; } set { _to.Text = value; } }
        public string MailCc { get { return _cc.Text; } set { _cc.Text = value; } }
    }
}
