/*
 * Offers a fixed choice between Automatic (key 1) and Manual (key 2) and exposes the chosen key as
 * a nullable int through TransmissionId. Setup builds and binds the list while drawing is
 * suspended, then selects Automatic as the default.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    public partial class TransmissionComboControl : CustomComboBox, IControlDataBinding
    {
        public TransmissionComboControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? TransmissionId
        {
            get
            {
                object selectedItem = SelectedItem;

                // Returns null when nothing is selected. A selected item is assumed to be a
                // ComboItem<int> from the list set up in InitializeTransmissionType.
                return selectedItem == null ? (int?)null : ((ComboItem<int>)selectedItem).Key;
            }

            set
            {
                var source = DataSource as IList<ComboItem<int>>;

                if (source != null)
                {
                    // A null or unknown key matches nothing, so the selection is cleared;
                    // TransmissionId = 2 selects Manual.
                    ComboItem<int> selectedItem = source.Where(t => t.Key == value).FirstOrDefault();
                    SelectedItem = selectedItem;
                }
                else
                {
                    // Before Setup binds a list, any assignment only clears SelectedValue.
                    SelectedValue = null;
                }
            }
        }

        public override void Setup()
        {
            base.Setup();

            InitializeTransmissionType();
        }

        private void InitializeTransmissionType()
        {
            try
            {
                this.BeginDataBinding();
                List<ComboItem<int>> source = new List<ComboItem<int>>();

                source.AddRange(new[] { new ComboItem<int>(1, "Automatic"), new ComboItem<int>(2, "Manual") });

                DisplayMember = "Description";
                ValueMember = "Key";

                DataSource = source;

                // Runs on every Setup call, so a repeated Setup rebuilds the list and resets the
                // choice to Automatic.
                TransmissionId = 1;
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
