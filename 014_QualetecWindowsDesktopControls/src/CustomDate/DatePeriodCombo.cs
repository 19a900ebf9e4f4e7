/*
 * Offers a fixed list of seven date periods. Each item shows a label and has as its value the
 * TordeMex.DatePeriod member cast to int. PeriodId reads and sets the selection, and reads null
 * when nothing is chosen.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.Windows.Desktop.Controls.CustomTextCombo;

namespace Qualetec.Windows.Desktop.Controls.CustomDate
{
    /// <summary>
    /// Offers the periods the DateWidget controller knows; the value of an item is its DatePeriod.
    /// </summary>
    public class DatePeriodCombo : CustomMultiColumnCombo
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? PeriodId
        {
            // Null when no item is selected.
            get { return SelectedValue as int?; }
            set { SelectedValue = value; }
        }

        public override void Setup()
        {
            DisplayMember = "Description";
            ValueMember = "Key";
            AddColumn("Key", "Key", "Key", false);
            AddColumn("Description", "Period", "Description", DataGridViewAutoSizeColumnMode.Fill, true);
            // The labels do not always follow the enum names. For example, Day is shown as "On"
            // and Range as "Between".
            DataSource = new List<ComboItem<int>>
            {
                new ComboItem<int>((int)TordeMex.DatePeriod.After, "After"),
                new ComboItem<int>((int)TordeMex.DatePeriod.Before, "Before"),
                new ComboItem<int>((int)TordeMex.DatePeriod.Day, "On"),
                new ComboItem<int>((int)TordeMex.DatePeriod.Week, "Last week"),
                new ComboItem<int>((int)TordeMex.DatePeriod.Forthnight, "Last two weeks"),
                new ComboItem<int>((int)TordeMex.DatePeriod.Month, "Last month"),
                new ComboItem<int>((int)TordeMex.DatePeriod.Range, "Between")
            };
            base.Setup();
        }
    }
}
