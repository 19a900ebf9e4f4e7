/*
 * The plain detail control behind the data views: one labelled input per row, added by the
 * helpers below. Phones and addresses are edited through the desktop controls' PhoneTextBox and
 * AddressControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.Windows.Desktop.Controls.Addres;
using Qualetec.Windows.Desktop.Controls.CustomTextCombo;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presentation.Common
{
    /// <summary>
    /// Derived controls add their rows in their constructors through the helpers. Every input then
    /// raises Changed on edit, except while data binding is under way.
    /// </summary>
    public class FieldControl : UserControl, IControlDataBinding
    {
        /// <summary>
        /// Two columns, label then input. AutoSize with Dock Top lets the table grow with each row,
        /// while the user control scrolls through AutoScroll.
        /// </summary>
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };

        public FieldControl()
        {
            // Labels get a fixed 130 pixels and the input takes the rest of the width.
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(_table);
            Dock = DockStyle.Fill;
            AutoScroll = true;
        }

        public event EventHandler Changed;

        protected T Field<T>(string label, T control) where T : Control
        {
            // Each call adds one AutoSize row. With ColumnCount 2, adding the label and then the
            // control fills that row's two cells in order.
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            control.Dock = DockStyle.Fill;
            var combo = control as CustomMultiColumnCombo;
            if (combo != null)
            {
                combo.DisplayCaption = false;   // the row's label names it
                combo.Height = 23;
                combo.SelectedIndexChanged += (s, e) => { if (!combo.IsBinding) OnChanged(); };   // not the value it puts back once its list is loaded
            }
            _table.Controls.Add(control);
            // Every field reports text changes, whatever its type. The type-specific helpers add
            // their own events as well, so one edit may raise Changed more than once.
            control.TextChanged += (s, e) => OnChanged();
            return control;
        }

        protected TextBox TextField(string label) { return Field(label, new TextBox()); }

        protected CheckBox Check(string label)
        {
            var box = Field(label, new CheckBox());
            // A tick does not change a check box's text, so CheckedChanged is what reports it.
            box.CheckedChanged += (s, e) => OnChanged();
            return box;
        }

        protected NumericUpDown Number(string label, int decimals = 2)
        {
            // Maximum and minimum span the whole decimal range, because NumericUpDown throws when
            // Value is set outside its range and the defaults would reject many values a presenter
            // puts in.
            var box = Field(label, new NumberBox { DecimalPlaces = decimals, Maximum = decimal.MaxValue, Minimum = decimal.MinValue });
            box.ValueChanged += (s, e) => OnChanged();
            return box;
        }

        // Takes the typed text into Value when the box is left: on Mono a whole-number box that
        // still shows its first 0 does not take a single typed digit otherwise.
        private class NumberBox : NumericUpDown
        {
            protected override void OnLeave(EventArgs e)
            {
                // Parses the shown text into Value before the normal leave handling runs.
                ValidateEditText();
                base.OnLeave(e);
            }
        }

        /// <summary>
        /// The check box lets the picker stand for "no date"; GetDate reads an unchecked picker as
        /// null.
        /// </summary>
        protected DateTimePicker Date(string label) { return Field(label, new DateTimePicker { ShowCheckBox = true }); }

        /// <summary>
        /// The defaults fit lists of KeyValuePair&lt;int, string&gt; such as EnumItems returns:
        /// Value is shown and Key is the selected value.
        /// </summary>
        protected ComboBox Combo(string label, object source = null, string display = "Value", string value = "Key")
        {
            var box = Field(label, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = display, ValueMember = value });
            // A null source leaves the list empty for the caller to fill later.
            if (source != null) box.DataSource = source;
            box.SelectedIndexChanged += (s, e) => OnChanged();
            return box;
        }

        // A Clear button, as the product search's: empties the criteria, then raises the screen's Clear.
        protected void ClearButton(Func<EventHandler> clear)
        {
            var button = Field("", new Button { Text = "&Clear" });
            // The criteria are emptied first. Then clear() is called at click time, so it yields
            // the event's current subscribers, and the event goes out through Raise, which holds
            // it back while binding.
            button.Click += (s, e) => { ClearCriteria(); Raise(clear(), e); };
        }

        protected virtual void ClearCriteria()
        {
            // Only the table's direct children are visited. Inputs inside an AddressControl are
            // left alone, and date pickers and number boxes keep their values.
            foreach (Control box in _table.Controls)
            {
                if (box is TextBox) box.Text = "";
                var check = box as CheckBox;
                if (check != null) check.Checked = false;
                var combo = box as ComboBox;
                // A combo with no items is skipped, because setting index 0 on an empty list would
                // throw.
                if (combo != null && combo.Items.Count > 0) combo.SelectedIndex = 0;   // the blank first choice
            }
        }

        protected PhoneTextBox PhoneBox(string label) { return Field(label, new PhoneTextBox()); }

        protected AddressControl AddressBox(string label)
        {
            var box = Field(label, new AddressControl { Height = 190 });
            // Replaces the AutoSize row that Field just added (the last one) with a fixed
            // 195-pixel row, leaving 5 pixels over the 190-pixel control.
            _table.RowStyles[_table.RowStyles.Count - 1] = new RowStyle(SizeType.Absolute, 195);
            // Only the address control's direct children are hooked; an edit in any of them raises
            // Changed.
            foreach (Control part in box.Controls) part.TextChanged += (s, e) => OnChanged();
            return box;
        }

        protected static Phone GetPhone(PhoneTextBox box)
        {
            return new Phone { AreaCode = box.AreaCode, Number = box.PhoneNumber, Extension = box.Extension };
        }

        protected static void SetPhone(PhoneTextBox box, Phone phone)
        {
            // A null phone clears all three parts.
            phone = phone ?? new Phone();
            box.AreaCode = phone.AreaCode;
            box.PhoneNumber = phone.Number;
            box.Extension = phone.Extension;
        }

        protected static Address GetAddress(AddressControl box)
        {
            return new Address { Street = box.Street, Suburb = box.Suburb, City = box.City, Postcode = box.Postcode, CountryId = box.CountryId };
        }

        protected static void SetAddress(AddressControl box, Address address)
        {
            // A null address clears every part, the country included.
            address = address ?? new Address();
            box.Street = address.Street;
            box.Suburb = address.Suburb;
            box.City = address.City;
            box.Postcode = address.Postcode;
            box.CountryId = address.CountryId;
        }

        protected static DateTime? GetDate(DateTimePicker picker)
        {
            // The time of day is dropped, and an unchecked picker gives null.
            return picker.Checked ? picker.Value.Date : (DateTime?)null;
        }

        protected static void SetDate(DateTimePicker picker, DateTime? value)
        {
            // For null, Value keeps whatever it held, but it reads back as null because the picker
            // is unchecked.
            picker.Checked = value.HasValue;
            if (value.HasValue) picker.Value = value.Value;
        }

        protected static List<KeyValuePair<int, string>> EnumItems(Type enumType)
        {
            // The (int) unboxing needs an enum whose underlying type is int; any other type throws
            // InvalidCastException. Names that share a value would give duplicate keys, so GroupBy
            // keeps one entry per value. For example, A = 1 and B = 1 yield a single key 1.
            return Enum.GetValues(enumType).Cast<object>().Select(v => new KeyValuePair<int, string>((int)v, v.ToString()))
                .GroupBy(p => p.Key).Select(g => g.First()).ToList();
        }

        protected void OnChanged()
        {
            Raise(Changed, EventArgs.Empty);
        }

        // Raises a change event of the screen, but not while the presenter fills the form from a record.
        protected void Raise(EventHandler handler, EventArgs e)
        {
            // _binding is set by BeginDataBinding and cleared by EndDataBinding, which ModeForm
            // calls on each control on its tab pages.
            if (!_binding && handler != null) handler(this, e);
        }

        private bool _binding;

        /// <summary>
        /// Calls do not nest: one EndDataBinding after two Begins still clears the flag.
        /// </summary>
        public virtual void BeginDataBinding() { _binding = true; }

        public virtual void EndDataBinding() { _binding = false; }
    }
}
