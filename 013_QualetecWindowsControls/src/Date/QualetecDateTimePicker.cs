/*
 * Extends the date picker so it can represent "no date": a private flag hides the underlying
 * DateTime, and the displayed text is switched between a date pattern and a quoted null string by
 * rewriting base.CustomFormat while base.Format stays fixed at Custom. Value, Format, the Delete
 * key and the calendar close-up all move the control between the null and date states through
 * SetToNullValue and SetToDateTimeValue, which keep the flag and the format string in step. Reads
 * and writes of the underlying date go through ControlHelper.SynchronizeContext.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls.Date
{
    /// <summary>
    /// Visual control with ability to hold no values
    /// </summary>
    [ComVisible(false)]
    public class QualetecDateTimePicker : DateTimePicker
    {
        /// <summary>
        /// When true, Value returns null without reading the base control and the NullValue text is
        /// shown, although base.Value still holds its last date.
        /// </summary>
        private bool _isNull;
        /// <summary>
        /// The caller's chosen format, kept here because base.Format is pinned to Custom.
        /// </summary>
        private DateTimePickerFormat _format = DateTimePickerFormat.Long;
        private string _nullValue;
        private string _formatAsString;
        private string _customFormat;
        private QualetecToolTip qualetecToolTip;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Order matters: base.Format must be Custom before any CustomFormat can show, and _isNull
        /// is still false when Format is set, so the Long pattern is applied at once. The tooltip
        /// properties work only after InitializeComponent creates qualetecToolTip.
        /// </summary>
        public QualetecDateTimePicker()
        {
            // this changes the default format of the control
            // from DateTimePickerFormat.Long to DateTimePickerFormat.Custom
            base.Format = DateTimePickerFormat.Custom;
            this.NullValue = " ";
            Format = DateTimePickerFormat.Long;
            InitializeComponent();
        }

        /// <summary>
        /// Sets or returns the selected value.
        /// </summary>
        [Bindable(true)]
        [Browsable(false)]
        public object Value
        {
            get
            {
                object value = null;
                if (_isNull)
                {
                    // value is null so return null
                    return null;
                }

                // The lambda writes into the captured local, which is returned afterward; the null
                // argument is unused.
                ControlHelper.SynchronizeContext(d=> value = base.Value,null);

                return value;
            }
            set
            {
                // null or DBNull represents a null value
                if (value == null || value == DBNull.Value)
                {
                    this.SetToNullValue();
                }
                else
                {
                    // The null state is left first, so the date pattern is restored before the new
                    // date is stored; a non-null value that is not a boxed DateTime makes the cast
                    // throw InvalidCastException.
                    this.SetToDateTimeValue();
                    ControlHelper.SynchronizeContext(val => base.Value = (DateTime)val, value);    
                }
            }
        }

        /// <summary>
        /// The format that should be applied to the control
        /// value. The Format value must only be one of the
        /// values defined in the PickerFormat enumertor.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof (Enum))]
        [DefaultValue(DateTimePickerFormat.Long)]
        public new DateTimePickerFormat Format
        {
            get { return _format; }
            set
            {
                _format = value;

                // While null, the choice is only stored and SetToDateTimeValue applies it later;
                // FormatChanged is raised either way.
                if (!_isNull)
                    SetFormat();

                OnFormatChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only stored; it reaches the base control when SetFormat runs with Format set to Custom,
        /// so set it before switching Format to Custom.
        /// </summary>
        public new string CustomFormat
        {
            get { return this._customFormat; }
            set { this._customFormat = value; }
        }

        /// <summary>
        /// The string to use when the control's value is null.
        /// The return value cannot be null. The string cannot
        /// contain the (') single quote character.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [Description("The string used to display null values in the control")]
        [DefaultValue(" ")]
        public string NullValue
        {
            get { return this._nullValue; }
            // Changing it does not refresh the display; the new text appears on the next switch to
            // the null state.
            set { this._nullValue = value; }
        }

        /// <summary>
        /// Indicate whether to display a ToolTip or not
        /// </summary>
        public bool DisplayToolTip
        {
            get { return this.qualetecToolTip.DisplayToolTip; }
            set { this.qualetecToolTip.DisplayToolTip = value; }
        }

        public string ToolTipText
        {
            get { return this.qualetecToolTip.ToolTipText; }
            set { this.qualetecToolTip.ToolTipText = value; }
        }

        public string ToolTipTitle
        {
            get { return this.qualetecToolTip.Title; }
            set { this.qualetecToolTip.Title = value; }
        }


        /// <summary>
        /// Return the format string that the control is
        /// currently using. The FormatAsString and the
        /// CustomFormat set methods use the base DateTimePicker
        /// CustomFormat property to set the format.
        /// </summary>
        private string FormatAsString
        {
            get
            {
                return _formatAsString;
            }
            set
            {
                // base.CustomFormat is what the picker actually renders, because base.Format stays
                // Custom.
                _formatAsString = value;
                base.CustomFormat = value;
            }
        }

        /// <summary>
        /// This sets the DateTimePicker.CustomFormat property.
        /// We intentionally do not use the base Format
        /// property of the DateTimePickerFormat. The
        /// DateTimePickerFormat is a subset of
        /// values available in the frameworks number
        /// and date time methods.
        /// </summary>
        private void SetFormat()
        {
            // The following examples assume FrenchFrance
            var culture = Thread.CurrentThread.CurrentCulture;
            var dt = culture.DateTimeFormat;
            // Patterns are read from the current thread culture at call time, so a culture change
            // shows only after the next format or state switch.
            switch (_format)
            {
                // 22 mai 2003
                case DateTimePickerFormat.Long:
                    FormatAsString = dt.LongDatePattern;
                    break;

                // 22/05/2003
                case DateTimePickerFormat.Short:
                    FormatAsString = dt.ShortDatePattern;
                    break;

                // 13:05
                case DateTimePickerFormat.Time:
                    FormatAsString = dt.ShortTimePattern;
                    break;

                case DateTimePickerFormat.Custom:
                    FormatAsString = CustomFormat;
                    break;
            }
        }

        /// <summary>
        /// Set the CustomFormat property to show just
        /// the NullValue text and no date/time values.
        /// </summary>
        private void SetToNullValue()
        {
            // Single quotes make the picker show the text literally: NullValue "None" becomes the
            // format 'None', while null or empty text becomes a single space.
            _isNull = true;

            // CustomFormat also checks to see if the
            // value is null (" " or string.Empty).
            // In this scenario we expect to have a valid
            // value for the QualetecDateTimePicker.NullValue.
            // The CustomFormat has to have a valid value
            // in order for the underlying control to display
            // the NullValue format.
            base.CustomFormat =
                (_nullValue == null || _nullValue == String.Empty)
                    ? " "
                    : "'" + _nullValue + "'";
        }

        /// <summary>
        /// Call the SetFormat method so that the underlying
        /// CustomFormat property displays the proper value.
        /// </summary>
        private void SetToDateTimeValue()
        {
            // Already showing a date, so switching between two dates raises no extra event here.
            if (!_isNull) return;

            // The pattern is applied before the flag is cleared. The ValueChanged raised here
            // comes before the Value setter stores the new date, so its handlers still see the
            // previous date; storing a different date then raises the event again.
            SetFormat();
            _isNull = false;
            base.OnValueChanged(new EventArgs());
        }

        /// <summary>
        /// When the control closes, check to see if the control
        /// is in a null value state. If so, call the SetToDateTimeValue
        /// method to properly format the control.
        /// </summary>
        protected override void OnCloseUp(EventArgs eventargs)
        {
            // Picking a day from the calendar has already updated base.Value, so leaving the null
            // state here makes that date visible.
            if (_isNull)
            {
                SetToDateTimeValue();
            }
            base.OnCloseUp(eventargs);
        }

        /// <summary>
        /// Monitor for the delete key. If it is pressed,
        /// reset the control to null and display the
        /// NullValue string.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Setting null leaves base.Value unchanged, so the base control raises no
                // ValueChanged; the explicit call reports the clear to listeners.
                Value = null;
                OnValueChanged(EventArgs.Empty);
            }
            base.OnKeyUp(e);
        }

        /// <param name="eventargs"></param>
        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.qualetecToolTip = new global::Qualetec.Windows.Controls.QualetecToolTip(this.components);
            this.SuspendLayout();
            // 
            // qualetecToolTip
            // 
            this.qualetecToolTip.Control = this;
            this.qualetecToolTip.DisplayToolTip = false;
            this.qualetecToolTip.Title = "";
            this.qualetecToolTip.ToolTipText = null;
            this.ResumeLayout(false);
        }

        private struct NMHDR
        {
            public IntPtr HwndFrom;
            public int IdFrom;
            public int Code;
        }
    }
}
