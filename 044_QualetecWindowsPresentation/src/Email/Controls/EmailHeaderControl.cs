/*
 * The e-mail's addresses, subject and attachment list; To is required. The To/Cc buttons ask for
 * the address picker; the attachment buttons ask the presenter to add, open or remove a file.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Validator;
using Qualetec.Windows.View.Email;

namespace Qualetec.Windows.Presentation.Email.Controls
{
    public class EmailHeaderControl : FieldControl, IEmailHeaderControl
    {
        private readonly TextBox _from, _to, _cc, _subject;
        private readonly ListView _attachments;
        private readonly Button _open, _remove;

        public EmailHeaderControl()
        {
            // From is plain editable text; only To has a validator.
            _from = TextField("From");
            _to = TextField("To");
            // The validator is not kept in a field; everything it needs is given in its
            // initializer.
            new RequiredFieldValidator { ControlToValidate = _to, ErrorMessage = "Enter the address to send the e-mail to." };
            Button("Select &To...", () => SelectTo);
            _cc = TextField("Cc");
            Button("Select &Cc...", () => SelectCc);
            _subject = TextField("Subject");
            // The list view gets a new ImageList for its small icons; the ImageList property below
            // returns that same list so callers can fill it.
            _attachments = Field("Attachments", new ListView { View = System.Windows.Forms.View.List, Height = 60, SmallImageList = new ImageList() });
            Button("&Attach...", () => Add);
            // Only the Open and Remove buttons are kept, so the Allow setters can enable or
            // disable them. The To, Cc and Attach buttons stay enabled.
            _open = Button("&Open", () => Open);
            _remove = Button("&Remove", () => Remove);
        }

        public event EventHandler Open;
        public event EventHandler Remove;
        public event EventHandler Add;
        public event EventHandler SelectTo;
        public event EventHandler SelectCc;

        public string MailFrom { get { return _from.Text; } set { _from.Text = value; } }
        public string MailTo { get { return _to.Text; } set { _to.Text = value; } }
        public string MailCc { get { return _cc.Text; } set { _cc.Text = value; } }
        public string Subject { get { return _subject.Text; } set { _subject.Text = value; } }
        /// <summary>
        /// The list view itself is exposed, so callers add, read and remove attachment items on it
        /// directly.
        /// </summary>
        public ListView Attachments { get { return _attachments; } }
        public ImageList ImageList { get { return _attachments.SmallImageList; } }
        public bool AllowOpenAttachment { set { _open.Enabled = value; } }
        public bool AllowRemoveAttachment { set { _remove.Enabled = value; } }

        /// <summary>
        /// Places the button as a field with an empty caption. On click it reads the event through
        /// the lambda, so handlers attached after construction fire and an event with no handlers
        /// is skipped. The sender passed on is this control, not the button.
        /// </summary>
        private Button Button(string text, Func<EventHandler> handler)
        {
            var button = Field("", new Button { Text = text });
            button.Click += (s, e) => { var h = handler(); if (h != null) h(this, e); };
            return button;
        }
    }
}
