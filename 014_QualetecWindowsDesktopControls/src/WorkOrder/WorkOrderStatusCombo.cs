/*
 * Fills a combo box with four fixed work order statuses. Each status is a ComboItem<int> keyed by
 * its integer and displayed by its Description. SelectedId reads and writes the selection as a
 * nullable integer.
 */
using Qualetec.Windows.Controls.Combos;
using System;
using System.Collections.Generic;

namespace Qualetec.Windows.Desktop.Controls.WorkOrder
{
    public class WorkOrderStatusCombo : QualetecCombo
    {
        public int? SelectedId
        {
            // The as cast returns null whenever SelectedValue is not a boxed int, for example when
            // nothing is selected.
            get { return SelectedValue as int?; }
            set
            {
                SelectedValue = value;
            }
        }

        public void Setup()
        {
            SetupQuoteStatus();
        }

        private void SetupQuoteStatus()
        {
            List<ComboItem<int>> woStatus = new List<ComboItem<int>>();
            // Key 0 means All, which is not a real status. Keys 1 to 3 are the actual statuses.
            woStatus.Add(new ComboItem<int>(0, "All"));
            woStatus.Add(new ComboItem<int>(1, "Open"));
            woStatus.Add(new ComboItem<int>(2, "In Progress"));
            woStatus.Add(new ComboItem<int>(3, "Completed"));

            // These names must match the ComboItem properties Key and Description. They are set
            // before DataSource so that the items bind with them, and Sorted stays false to keep
            // the insertion order.
            this.ValueMember = "Key";
            this.DisplayMember = "Description";
            this.Sorted = false;
            DataSource = woStatus;
        }
    }
}
