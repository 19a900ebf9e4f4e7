/*
 * Stacks a caption label over a QualetecDateTimePicker and re-exposes the picker's value, format
 * and tooltip settings. It re-raises ValueChanged with this control as sender, so a form handles
 * the pair as one field.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls.Date
{
    /// <summary>
    /// A QualetecDateTimePicker with its caption above it; Value is null while no date is set.
    /// </summary>
    public class CustomDateTimePicker : UserControl
    {
        private readonly Label _caption;
        private readonly QualetecDateTimePicker _picker;

        public event EventHandler ValueChanged;

        public CustomDateTimePicker()
        {
            _picker = new QualetecDateTimePicker { Dock = DockStyle.Top };
            _caption = new Label { Dock = DockStyle.Top, AutoSize = true };
            // The sender is replaced by the wrapper, so handlers see the composite rather than the
            // inner picker.
            _picker.ValueChanged += (s, e) =>
            {
                if (ValueChanged != null)
                    ValueChanged(this, e);
            };
            Controls.Add(_picker);
            Controls.Add(_caption);   // docked last-added first, so the caption sits on top
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        /// <summary>
        /// Kept out of the designer's Properties window and out of the generated form code, so the
        /// date is set only at run time.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? Value
        {
            get { return (DateTime?)_picker.Value; }
            // Null is handed straight to the picker, which decides how an unset date is shown.
            set { _picker.Value = value; }
        }

        public DateTimePickerFormat Format
        {
            get { return _picker.Format; }
            set { _picker.Format = value; }
        }

        public string CustomFormat
        {
            get { return _picker.CustomFormat; }
            set { _picker.CustomFormat = value; }
        }

        public bool DisplayToolTip
        {
            get { return _picker.DisplayToolTip; }
            set { _picker.DisplayToolTip = value; }
        }

        public string ToolTipText
        {
            get { return _picker.ToolTipText; }
            set { _picker.ToolTipText = value; }
        }

        public string ToolTipTitle
        {
            get { return _picker.ToolTipTitle; }
            set { _picker.ToolTipTitle = value; }
        }
    }
}
