/*
 * Offers four fixed sales periods, keyed 1 to 4, in a combo box and exposes the chosen key as a
 * nullable integer through SalesTransaction. Setup loads the list before the base setup runs, and
 * the property's getter and setter then map between keys and the selected item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Qualetec.Windows.Controls.Combos;

namespace Qualetec.Windows.Desktop.Controls.Customer
{
    public class SalesCombo : CustomComboBox
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32? SalesTransaction
        {
            get
            {
                var selected = SelectedItem as ComboItem<Int32>;
                // Any selection that is not a ComboItem<Int32>, including no selection, reads as
                // null.
                return selected == null ? (Int32?)null : selected.Key;
            }
            set
            {
                var items = (DataSource as List<ComboItem<Int32>>);
                var selected = items.FirstOrDefault(i => i.Key == value.GetValueOrDefault());
                SelectedItem = selected;
            }
        }

        #region Overrides

        public override void Setup()
        {
            SetupValues();

            base.Setup();
        }
        #endregion

        #region Methods

        private void SetupValues()
        {
            DisplayMember = "Description";
            ValueMember = "Key";

            var list = new List<ComboItem<Int32>>();
            list.Add(new ComboItem<int>(1, "Month to date"));
            list.Add(new ComboItem<int>(2, "Year to date"));
            list.Add(new ComboItem<int>(3, "Last year"));
            list.Add(new ComboItem<int>(4, "Life time"));

            DataSource = list;
            // Key 0 is absent from the list, so assigning null leaves nothing selected after
            // binding.
            SalesTransaction = null;
        }
        #endregion
    }
}
