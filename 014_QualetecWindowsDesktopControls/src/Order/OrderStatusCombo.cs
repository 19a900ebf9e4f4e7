/*
 * Fills the combo with a fixed list of order statuses keyed 0 to 6, with "All" at key 0, and reads
 * the chosen key back as a nullable int. SelectedId holds nothing useful until Setup has bound the
 * list.
 */
using System.Collections.Generic;
using Qualetec.Windows.Controls.Combos;

namespace Qualetec.Windows.Desktop.Controls.Order
{
    public class OrderStatusCombo : QualetecCombo
    {

        public int? SelectedId
        {
            // The as-cast yields null when nothing is selected or the value is not a boxed int.
            get { return base.SelectedValue as int?; }
            set { this.SelectedValue = value; }
        }

        public void Setup()
        {
            SetupQuoteStatus();
        }

        private void SetupQuoteStatus()
        {
            List<ComboItem<int>> statusList = new List<ComboItem<int>>();
            statusList.Add(new ComboItem<int>(0, "All"));
            statusList.Add(new ComboItem<int>(1, "Open"));
            statusList.Add(new ComboItem<int>(2, "In Progress"));
            statusList.Add(new ComboItem<int>(3, "Sent"));
            statusList.Add(new ComboItem<int>(4, "Received"));
            statusList.Add(new ComboItem<int>(5, "Billed"));
            statusList.Add(new ComboItem<int>(6, "Voided"));

            this.ValueMember = "Key";
            this.DisplayMember = "Description";
            // Unsorted keeps the items in the order they were added, so "All" stays first.
            this.Sorted = false;
            // Key and Description are the ComboItem properties used as the value and the displayed
            // text.
            this.DataSource = statusList;
        }
    }
}
