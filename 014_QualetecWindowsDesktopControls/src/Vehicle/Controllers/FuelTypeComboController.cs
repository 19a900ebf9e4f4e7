namespace Qualetec.Windows.Desktop.Controls.Vehicle.Controllers
{
    using System;
    using Qualetec.Windows.Controls;

    /// <summary>
    /// Represents the fuel type combo controller.
    /// </summary>
    public class FuelTypeComboController : IDisposable
    {        
        /// <summary>
        /// Backing field of the Control property.
        /// </summary>
        private FuelTypeComboControl control;

        /// <summary>
        /// Backing field of the FuelTypes property.
        /// </summary>
        private AsyncBindingList<FuelType> fuelTypes;                                

        /// <summary>
        /// Initializes a new instance of the <see cref="FuelTypeComboController"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        public FuelTypeComboController(FuelTypeComboControl control)
        {
            this.control = control;
            this.InitializeControl();
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void InitializeControl()
        {
            this.fuelTypes = this.control.CreateSource();
            this.control.DisplayMember = "Description";
            this.control.ValueMember = "Key";            
            this.InitializeData();
            this.control.SelectedItem = null;
            this.AddEventHandlers();
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        private void InitializeData()
        {
            System.Collections.Generic.List<FuelType> data = new System.Collections.Generic.List<FuelType>();                        
            data.AddRange(new[] {
                                
                                new FuelType(Guid.Parse("FE5CC5FE-A90C-4955-9013-5ABF9301BF2C"), 1, "Other"),
                                new FuelType(Guid.Parse("7320D71D-9463-49D2-B7F1-0DF13E448AEB"), 2, "Petrol"),
                                new FuelType(Guid.Parse("3873E8DE-18C2-4308-9762-6E209E225F72"), 3, "Diesel"),
                                new FuelType(Guid.Parse("DE537E66-B7C6-42E7-BBCB-C8A8E3273B68"), 4, "LPG"),
                                new FuelType(Guid.Parse("1D22F690-5FF2-4CFF-8B51-9BF42F37B9C3"), 5, "CNG"),
                                new FuelType(Guid.Parse("F170DCA0-2871-4817-88C4-40825A5E41B7"), 6, "Hybrid")
                            });
            try
            {
                this.control.BeginDataBinding();
                this.fuelTypes.BeginBinding();
                this.fuelTypes.AddRange(data);
            }
            finally
            {
                this.fuelTypes.EndBinding();
                this.control.EndDataBinding();
            }
        }

        /// <summary>
        /// Adds the event handlers.
        /// </summary>
        private void AddEventHandlers()
        {
            
        }

        /// <summary>
        /// Removes the event handlers.
        /// </summary>        
        private void RemoveEventHandlers()
        {
            
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            
        }        
    }    
}
