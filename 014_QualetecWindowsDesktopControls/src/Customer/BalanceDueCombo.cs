/*
 * Offers five overdue-balance age ranges and exposes the chosen one as a nullable integer key.
 * Setup fills the list, and BalanceDue then reads and writes the selection through each
 * ComboItem's Key.
 */
using Qualetec.Windows.Controls.Combos;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Qualetec.Windows.Desktop.Controls.Customer
{
    public class BalanceDueCombo : CustomComboBox
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? BalanceDue
        {
            get
            {
                var item = SelectedItem as ComboItem<int>;

                if (item != null)
                {
                    return item.Key;
                }

                return null;
            }

            set
            {
                // A null value is looked up as key 0, which no item has, so FirstOrDefault yields
                // null and the selection clears. The cast expects the list built by SetupValues.
                var item = (DataSource as List<ComboItem<int>>).FirstOrDefault(i => i.Key == value.GetValueOrDefault());
                SelectedItem = item;
            }
        }
        
        public override void Setup()
        {
            SetupValues();
            base.Setup();
        }

        private void SetupValues()
        {
            DisplayMember = "Description";
            ValueMember = "Key";

            var items = new List<ComboItem<int>>();

            // Keys run 1 to 5 in age order.
            items.Add(new ComboItem<int>(1, "Current"));
            items.Add(new ComboItem<int>(2, "1 to 30 days"));
            items.Add(new ComboItem<int>(3, "31 to 60 days"));
            items.Add(new ComboItem<int>(4, "61 to 90 days"));
            items.Add(new ComboItem<int>(5, "Over 90 days"));

            DataSource = items;
            BalanceDue = null;
        }
    }
}
