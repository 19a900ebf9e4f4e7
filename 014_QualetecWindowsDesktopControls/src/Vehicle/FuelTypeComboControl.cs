/*
 * Holds the fuel type picker, whose items are FuelType objects in an AsyncBindingList that the
 * control creates and binds to itself. Setup creates a single FuelTypeComboController and passes
 * it this control. FuelTypeId reads and writes the selection by id, and SelectedFuelType does the
 * same by object.
 */
using System.ComponentModel;
using System.Linq;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Desktop.Controls.Vehicle.Controllers;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    public partial class FuelTypeComboControl : CustomComboBox, IControlDataBinding
    {
        private FuelTypeComboController _controller;

        public FuelTypeComboControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int FuelTypeId
        {
            get
            {
                FuelType fuel = SelectedFuelType;
                // Returns -1 rather than null when nothing is selected, so callers must treat -1
                // as "no fuel type".
                return fuel == null ? -1 : fuel.Id;
            }
            set
            {
                var source = this.DataSource as AsyncBindingList<FuelType>;

                if (source != null)
                {
                    // An id with no match yields null and clears the selection. If the bound
                    // source is not an AsyncBindingList<FuelType>, SelectedValue is cleared
                    // instead.
                    FuelType fuelType = source.Where(f => f.Id == value).FirstOrDefault();

                    SelectedItem = fuelType;
                }
                else
                {
                    SelectedValue = null;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FuelType SelectedFuelType
        {
            get
            {
                var fuel = SelectedItem as FuelType;

                return fuel;
            }
            set
            {
                SelectedItem = value;
            }
        }

        public override void Setup()
        {
            base.Setup();

            // The guard keeps a repeated Setup call from creating a second controller.
            if (_controller == null)
            {
                _controller = new FuelTypeComboController(this);
            }
        }

        public AsyncBindingList<FuelType> CreateSource()
        {
            // The new list receives this control and is bound as DataSource before it is returned
            // to the caller to fill.
            AsyncBindingList<FuelType> source = new AsyncBindingList<FuelType>(this);

            DataSource = source;
            return source;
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
