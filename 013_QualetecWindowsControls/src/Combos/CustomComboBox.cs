/*
 * Wraps a fixed-choice QualetecCombo in a UserControl and re-exposes its binding and selection
 * members, so it can serve as an IListControl. Through the Invoke and layout members UserControl
 * already has, it also serves as the ISynchronizeControlInvoke an AsyncBindingList marshals to.
 * Selection changes in the inner combo reach subscribers only outside a binding pass.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls.Combos
{
    /// <summary>
    /// A drop-down list in a container control, the base of the fixed-list combos: subclasses fill
    /// it in Setup. Between BeginBinding and EndBinding the list is being filled and
    /// SelectedIndexChanged is not raised.
    /// </summary>
    public class CustomComboBox : UserControl, ISynchronizeControlInvoke, IListControl
    {
        private readonly QualetecCombo _combo;
        /// <summary>
        /// True only between BeginBinding and EndBinding; it gates the forwarding of selection
        /// changes, not the changes themselves.
        /// </summary>
        private bool _binding;

        public event EventHandler SelectedIndexChanged;

        public CustomComboBox()
        {
            // DropDownList lets the user pick only from the list, never type a value.
            _combo = new QualetecCombo { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            _combo.SelectedIndexChanged += (s, e) =>
            {
                // Assigning DataSource makes the inner combo select its first item and raise
                // SelectedIndexChanged; the flag swallows that, and EndBinding raises no catch-up
                // event, so a listener must read SelectedIndex itself after binding. The sender
                // becomes this wrapper.
                if (!_binding && SelectedIndexChanged != null)
                    SelectedIndexChanged(this, e);
            };
            Controls.Add(_combo);
            // The wrapper takes the combo's own height once, at construction.
            Height = _combo.Height;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return _combo.DataSource; }
            set { _combo.DataSource = value; }
        }

        public string DisplayMember
        {
            get { return _combo.DisplayMember; }
            set { _combo.DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return _combo.ValueMember; }
            set { _combo.ValueMember = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get { return _combo.SelectedItem; }
            set { _combo.SelectedItem = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get { return _combo.SelectedValue; }
            set { _combo.SelectedValue = value; }
        }

        [Browsable(false)]
        public int SelectedIndex
        {
            get { return _combo.SelectedIndex; }
        }

        /// <summary>
        /// Stops the combo's drawing while items are added; this is separate from the binding flag,
        /// so a fill may need both.
        /// </summary>
        public void BeginUpdate()
        {
            _combo.BeginUpdate();
        }

        public void EndUpdate()
        {
            _combo.EndUpdate();
        }

        public void BeginBinding()
        {
            _binding = true;
        }

        public void EndBinding()
        {
            _binding = false;
        }

        public virtual void Setup()
        {
        }
    }
}
