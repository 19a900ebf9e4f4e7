/*
 * Offers four fixed pricing levels, keyed 1 to 4, in a combo box and exposes the chosen key as a
 * nullable integer. Setup fills the list, and PricingLevel then reads and writes the selection by
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Qualetec.Windows.Controls.Combos;

namespace Qualetec.Windows.Desktop.Controls.Customer
{
    public class PricingCombo : CustomComboBox
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32? PricingLevel
        {
            get
            {
                var selected = SelectedItem as ComboItem<Int32>;
                return selected == null ? (Int32?)null : selected.Key;
            }
            set
            {
                var items = (DataSource as List<ComboItem<Int32>>);
                // A null value becomes 0, which matches no key, so FirstOrDefault yields null and
                // the selection clears; the cast above relies on Setup having already bound the
                // list.
                var selected = items.FirstOrDefault(i => i.Key == value.GetValueOrDefault());
                SelectedItem = selected;
            }
        }

        public override void Setup()
        {
            SetValues();

            base.Setup();
        }

        private void SetValues()
        {
            DisplayMember = "Description";
            ValueMember = "Key";
            var list = new List<ComboItem<Int32>>();
            list.Add(new ComboItem<Int32>(1, "Basic"));
            list.Add(new ComboItem<Int32>(2, "Retailer"));
            list.Add(new ComboItem<Int32>(3, "Premium"));
            list.Add(new ComboItem<Int32>(4, "Ultimate"));
            DataSource = list;
            // Binding a DataSource selects its first item, so this starts the combo with no
            // pricing level chosen.
            PricingLevel = null;
        }
    }
}
