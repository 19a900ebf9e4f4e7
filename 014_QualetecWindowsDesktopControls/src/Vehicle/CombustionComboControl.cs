/*
 * Offers a fixed two-entry list of combustion types and exposes the chosen entry's key as a
 * nullable int. Setup builds the list while drawing is suspended, binds it and selects key 1.
 * After that, CombustionTypeId reads and writes the selection by key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    public partial class CombustionComboControl : CustomComboBox, IControlDataBinding
    {
        public CombustionComboControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? CombustionTypeId
        {
            // Returns null when nothing is selected. Otherwise the item is cast to ComboItem<int>,
            // which relies on the list built in InitializeCombustionType being the bound source.
            get
            {
                object selectedItem = SelectedItem;

                return selectedItem == null ? (int?)null : ((ComboItem<int>)selectedItem).Key;
            }

            set
            {
                var source = DataSource as IList<ComboItem<int>>;

                if (source != null)
                {
                    // A null or unknown key finds no item, so the selection is cleared: 2 selects
                    // TURBO INJECTION, while 3 leaves nothing selected.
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

            InitializeCombustionType();
        }

        private void InitializeCombustionType()
        {
            try
            {
                // The finally block pairs this with EndDataBinding, so drawing resumes even if
                // building or binding the list throws.
                this.BeginDataBinding();
                List<ComboItem<int>> source = new List<ComboItem<int>>();

                source.AddRange(new[] { new ComboItem<int>(1, "INJECTION"), new ComboItem<int>(2, "TURBO INJECTION") });

                DisplayMember = "Description";
                ValueMember = "Key";

                DataSource = source;

                // Runs on every Setup call, so a repeated Setup rebuilds the list and resets the
                // choice to INJECTION.
                CombustionTypeId = 1;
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
