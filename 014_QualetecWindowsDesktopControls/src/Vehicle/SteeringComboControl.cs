/*
 * Offers a fixed choice between POWER STEERING (key 1) and MANUAL (key 2) and exposes the chosen
 * key as a nullable int. Setup fills and binds the list while drawing is suspended, then selects
 * key 1. After that, SteeringTypeId reads and sets the selection by key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    public partial class SteeringComboControl : CustomComboBox, IControlDataBinding
    {
        public SteeringComboControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? SteeringTypeId
        {
            get
            {
                // Returns null when nothing is selected. Any selected item is cast to
                // ComboItem<int>, which holds as long as the bound list is the one built in
                // InitializeSteeringType.
                object selectedItem = SelectedItem;

                return selectedItem == null ? (int?)null : ((ComboItem<int>)selectedItem).Key;
            }

            set
            {
                var source = DataSource as IList<ComboItem<int>>;

                if (source != null)
                {
                    // FirstOrDefault yields null for a null or unmatched key, which clears the
                    // selection: 1 picks POWER STEERING, while 5 picks nothing.
                    ComboItem<int> selectedItem = source.Where(t => t.Key == value).FirstOrDefault();

                    SelectedItem = selectedItem;
                }
                else
                {
                    SelectedValue = null;
                }
            }
        }

        public override void Setup()
        {
            base.Setup();

            InitializeSteeringType();
        }

        private void InitializeSteeringType()
        {
            try
            {
                // Drawing stays suspended while the list is rebuilt, and the finally block always
                // resumes it.
                this.BeginDataBinding();
                List<ComboItem<int>> source = new List<ComboItem<int>>();

                source.AddRange(new[] { new ComboItem<int>(1, "POWER STEERING"), new ComboItem<int>(2, "MANUAL") });

                DisplayMember = "Description";
                ValueMember = "Key";

                DataSource = source;

                // Each Setup call rebuilds the list and resets the choice to POWER STEERING.
                SteeringTypeId = 1;
            }
            finally
            {
                this.EndDataBinding();
            }
        }

        #region IControlDataBinding Members

        public void BeginDataBinding()
        {
            BeginUpdate();
        }

        public void EndDataBinding()
        {
            EndUpdate();
        }

        #endregion IControlDataBinding Members
    }
}
