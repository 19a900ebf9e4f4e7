/*
 * Shows a contact name in a read-only box, with a "..." button beside it. Setup creates the
 * PrimaryContactController once and asks it to load. After that, a new OwnerId asks it to reload,
 * and the button asks it to display the contacts. PrimaryContactId is a plain stored value, and
 * ContactName reads and writes the box's text. The data-binding bracket only suspends and resumes
 * layout.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Editor;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Desktop.Controls.Color
{
    /// <summary>
    /// Shows the name of the primary contact of a customer or supplier; its button drops down the
    /// owner's contact list to choose another. Setup, run once the control is on its form, creates
    /// the PrimaryContactController and shows the current primary contact.
    /// </summary>
    public class PrimaryContactTextBox : UserControl, IControlDataBinding
    {
        private readonly QualetecTextBox _name = new QualetecTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly Button _choose = new Button { Dock = DockStyle.Right, Width = 25, Text = "..." };
        private PrimaryContactController _controller;
        private Guid _ownerId;

        public PrimaryContactTextBox()
        {
            // The Fill box is added before the Right-docked button, so the button docks first and
            // the box fills what remains.
            Controls.Add(_name);
            Controls.Add(_choose);
            // Sized to one text box, so the control is a single line tall.
            Height = _name.Height;
            _choose.Click += (s, e) =>
            {
                // Clicks made before Setup has run do nothing.
                if (_controller != null) _controller.DisplayContact();
            };
        }

        public TordeMex.EntityType OwnerType { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid OwnerId
        {
            get { return _ownerId; }
            set
            {
                _ownerId = value;
                // Before Setup the id is only stored, and Setup loads it later. After Setup every
                // assignment reloads, even when the value is the same.
                if (_controller != null) _controller.InitializeContactData();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? PrimaryContactId { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ContactName
        {
            get { return _name.Text; }
            set { _name.Text = value; }
        }

        public void Setup()
        {
            // Repeated calls keep the first controller and do not reload.
            if (_controller != null) return;
            _controller = new PrimaryContactController(this);
            _controller.InitializeContactData();
        }

        public void BeginDataBinding()
        {
            SuspendLayout();
        }

        public void EndDataBinding()
        {
            ResumeLayout();
        }

        protected override void Dispose(bool disposing)
        {
            // The controller is disposed and cleared, so later OwnerId changes and clicks do
            // nothing.
            if (disposing && _controller != null)
            {
                _controller.Dispose();
                _controller = null;
            }
            base.Dispose(disposing);
        }
    }
}
