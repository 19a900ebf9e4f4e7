/*
 * Stacks a caption label over a QualetecTextBox and passes the box's settings through one-to-one,
 * so a form places a labelled input as a single control. The box's text changes surface as this
 * control's own TextChanged event. Text reads and writes the box rather than the UserControl.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls.Editor
{
    /// <summary>
    /// A QualetecTextBox with its caption above it. Text and TextChanged are the text box's.
    /// </summary>
    public class InputTextBox : UserControl
    {
        private readonly Label _caption;
        private readonly QualetecTextBox _textBox;

        public InputTextBox()
        {
            _textBox = new QualetecTextBox { Dock = DockStyle.Top };
            _caption = new Label { Dock = DockStyle.Top, AutoSize = true };
            // OnTextChanged raises the UserControl's inherited TextChanged, so subscribers get
            // this control as sender, not the inner box.
            _textBox.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(_textBox);
            Controls.Add(_caption);   // docked last-added first, so the caption sits on top
            // PreferredHeight is used because the AutoSize caption has not been laid out yet; for
            // example, a 13-pixel caption over a 20-pixel box gives 33. It is computed once, so a
            // later font change does not resize the control.
            Height = _caption.PreferredHeight + _textBox.Height;
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        /// <summary>
        /// UserControl hides Text from the designer; these attributes bring it back to the
        /// Properties window and make the designer write it into the form's code.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        /// <summary>
        /// Maps to the box's TextAlign; the name differs, but the value is passed through
        /// unchanged.
        /// </summary>
        public HorizontalAlignment TextAlignment
        {
            get { return _textBox.TextAlign; }
            set { _textBox.TextAlign = value; }
        }

        /// <summary>
        /// This and every property after it pass straight to the inner box; any check or formatting
        /// they set up is carried out there.
        /// </summary>
        public TextBoxType TextBoxType
        {
            get { return _textBox.TextBoxType; }
            set { _textBox.TextBoxType = value; }
        }

        public bool AcceptReturn
        {
            get { return _textBox.AcceptReturn; }
            set { _textBox.AcceptReturn = value; }
        }

        public int MaxLength
        {
            get { return _textBox.MaxLength; }
            set { _textBox.MaxLength = value; }
        }

        public int MaxValue
        {
            get { return _textBox.MaxValue; }
            set { _textBox.MaxValue = value; }
        }

        public int MinValue
        {
            get { return _textBox.MinValue; }
            set { _textBox.MinValue = value; }
        }

        public char PasswordChar
        {
            get { return _textBox.PasswordChar; }
            set { _textBox.PasswordChar = value; }
        }

        public string PreFillText
        {
            get { return _textBox.PreFillText; }
            set { _textBox.PreFillText = value; }
        }

        public bool ReadOnly
        {
            get { return _textBox.ReadOnly; }
            set { _textBox.ReadOnly = value; }
        }

        public bool RequiredField
        {
            get { return _textBox.RequiredField; }
            set { _textBox.RequiredField = value; }
        }

        public string ValidationMessage
        {
            get { return _textBox.ValidationMessage; }
            set { _textBox.ValidationMessage = value; }
        }

        public bool TileCase
        {
            get { return _textBox.TileCase; }
            set { _textBox.TileCase = value; }
        }

        public bool DisplayToolTip
        {
            get { return _textBox.DisplayToolTip; }
            set { _textBox.DisplayToolTip = value; }
        }

        public string ToolTipText
        {
            get { return _textBox.ToolTipText; }
            set { _textBox.ToolTipText = value; }
        }

        public string ToolTipTitle
        {
            get { return _textBox.ToolTipTitle; }
            set { _textBox.ToolTipTitle = value; }
        }
    }
}
