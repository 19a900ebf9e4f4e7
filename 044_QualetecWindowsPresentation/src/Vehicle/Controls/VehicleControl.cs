/*
 * The vehicle's details: owner, registration, make and model, identification numbers, warrant and
 * service dates, drive-train options and picture. Setup loads the owner, make, model and option
 * lists; the make and model combos' Add/Edit menu items open the make and model screens.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Desktop.Controls.Vehicle;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Vehicle;

namespace Qualetec.Windows.Presentation.Vehicle.Controls
{
    /// <summary>
    /// Vehicle editor whose properties move values between the view and the fields. The numeric
    /// boxes use 0 for no value, the date pickers go through the base's GetDate and SetDate, and
    /// the picture keeps its raw bytes beside the displayed image. A change of make re-keys the
    /// model combo, and Add or Edit on either combo opens the make or model screen as a dialog.
    /// Setup fills the owner list and each option combo; browse and remove only raise events.
    /// </summary>
    public class VehicleControl : FieldControl, IVehicleControl
    {
        private readonly ComboBox _owner;
        private readonly TextBox _registration, _chassis, _engine, _vin, _wof;
        private readonly NumericUpDown _year, _color, _mileage, _vehicleType;
        private readonly MakeComboControl _make;
        private readonly ModelComboControl _model;
        private readonly FuelTypeComboControl _fuel;
        private readonly TransmissionComboControl _transmission;
        private readonly CombustionComboControl _combustion;
        private readonly SteeringComboControl _steering;
        private readonly DateTimePicker _wofIssued, _nextService, _nextWarrant;
        private readonly CheckBox _airCond, _ownVehicle, _discontinued;
        private readonly PictureBox _picture;
        /// <summary>
        /// Holds the bytes last given to Picture, returned as they are instead of being re-encoded
        /// from the displayed image.
        /// </summary>
        private byte[] _pictureData;

        public VehicleControl()
        {
            _owner = Combo("Owner", null, "CustomerName", "Id");
            _registration = TextField("Registration");
            // Year, colour and vehicle type start at 0, which their properties read back as null.
            _year = Number("Year", 0);
            _make = Field("Make", new MakeComboControl());
            _model = Field("Model", new ModelComboControl());
            _color = Number("Colour", 0);
            _vin = TextField("VIN");
            _chassis = TextField("Chassis no.");
            _engine = TextField("Engine no.");
            _fuel = Field("Fuel", new FuelTypeComboControl());
            _transmission = Field("Transmission", new TransmissionComboControl());
            _combustion = Field("Combustion", new CombustionComboControl());
            _steering = Field("Steering", new SteeringComboControl());
            _vehicleType = Number("Vehicle type", 0);
            _mileage = Number("Mileage", 0);
            _wof = TextField("WOF no.");
            _wofIssued = Date("WOF issued");
            _nextService = Date("Next service");
            _nextWarrant = Date("Next warrant");
            _airCond = Check("Air conditioning");
            _ownVehicle = Check("Customer's own vehicle");
            _discontinued = Check("Discontinued");
            _picture = Field("Picture", new PictureBox { Height = 120, SizeMode = PictureBoxSizeMode.Zoom });
            var browse = Field("", new Button { Text = "&Browse picture..." });
            browse.Click += (s, e) => { if (BrowsePicture != null) BrowsePicture(this, e); };
            var remove = Field("", new Button { Text = "&Remove picture" });
            remove.Click += (s, e) => { if (RemovePicture != null) RemovePicture(this, e); };
            // Each make change passes the new make id to the model combo, keying it to the current
            // make.
            _make.SelectedIndexChanged += (s, e) => _model.VehicleMakeId = _make.MakeId;
            // Both make actions open the make screen as a modal dialog that closes on save.
            _make.Add += (s, e) => ApplicationManager.Manager<IMakeManager>().Execute(new AddCommand(SavingType.SaveAndClose, FormModal.Dialog, new MakeCommandInfo()));
            _make.Edit += id => ApplicationManager.Manager<IMakeManager>().Execute(new EditCommand(new MakeCommandInfo { UniqueId = id }, FormModal.Dialog, SavingType.SaveAndClose));
            // Precondition: a make must be selected, because .Value on a null MakeId throws
            // InvalidOperationException.
            _model.Add += (s, e) => ApplicationManager.Manager<IModelManager>().Execute(new AddCommand(SavingType.SaveAndClose, FormModal.Dialog, new ModelCommandInfo { MakeId = _make.MakeId.Value }));
            // Unlike Add, Edit passes Guid.Empty as the make when none is selected.
            _model.Edit += id => ApplicationManager.Manager<IModelManager>().Execute(new EditCommand(new ModelCommandInfo { UniqueId = id, MakeId = _make.MakeId ?? Guid.Empty }, FormModal.Dialog, SavingType.SaveAndClose));
        }

        public event EventHandler RemovePicture;
        public event EventHandler BrowsePicture;

        /// <summary>
        /// as Guid? gives null for no selection or a non-Guid value, and ClientId then returns
        /// Guid.Empty.
        /// </summary>
        public Guid ClientId { get { return _owner.SelectedValue as Guid? ?? Guid.Empty; } set { _owner.SelectedValue = value; } }
        public string RegistrationNo { get { return _registration.Text; } set { _registration.Text = value; } }
        /// <summary>
        /// A box value of 0 reads as null and a null write sets 0, so 0 can't be told from no year;
        /// 2015 round-trips as 2015.
        /// </summary>
        public int? Year { get { return _year.Value == 0 ? (int?)null : (int)_year.Value; } set { _year.Value = value ?? 0; } }
        /// <summary>
        /// The setter keys the model combo directly instead of relying on the make combo's change
        /// event.
        /// </summary>
        public Guid? MakeId { get { return _make.MakeId; } set { _make.MakeId = value; _model.VehicleMakeId = value; } }
        public Guid? ModelId { get { return _model.ModelId; } set { _model.ModelId = value; } }
        public int? Color { get { return _color.Value == 0 ? (int?)null : (int)_color.Value; } set { _color.Value = value ?? 0; } }

        public byte[] Picture
        {
            get { return _pictureData; }
            set
            {
                _pictureData = value;
                // Null or empty bytes clear the image. Any other bytes are decoded with
                // Image.FromStream, which throws ArgumentException for unsupported data and needs
                // its stream kept open for the image's lifetime.
                _picture.Image = value == null || value.Length == 0 ? null : Image.FromStream(new MemoryStream(value));
            }
        }

        public string ChassisNo { get { return _chassis.Text; } set { _chassis.Text = value; } }
        public string EngineNo { get { return _engine.Text; } set { _engine.Text = value; } }
        public string VinNo { get { return _vin.Text; } set { _vin.Text = value; } }
        public int FuelType { get { return _fuel.FuelTypeId; } set { _fuel.FuelTypeId = value; } }
        public string WofNo { get { return _wof.Text; } set { _wof.Text = value; } }
        public DateTime? WofIssuedDate { get { return GetDate(_wofIssued); } set { SetDate(_wofIssued, value); } }
        public DateTime? NextServiceDate { get { return GetDate(_nextService); } set { SetDate(_nextService, value); } }
        public DateTime? NextWarrantDate { get { return GetDate(_nextWarrant); } set { SetDate(_nextWarrant, value); } }
        /// <summary>
        /// Mileage has no null sentinel, and assigning a Value outside the box's Minimum or Maximum
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public int Mileage { get { return (int)_mileage.Value; } set { _mileage.Value = value; } }
        public int? TransmissionType { get { return _transmission.TransmissionId; } set { _transmission.TransmissionId = value; } }
        public int? VehicleType { get { return _vehicleType.Value == 0 ? (int?)null : (int)_vehicleType.Value; } set { _vehicleType.Value = value ?? 0; } }
        public int? CombustionSystem { get { return _combustion.CombustionTypeId; } set { _combustion.CombustionTypeId = value; } }
        public int? SteeringSystem { get { return _steering.SteeringTypeId; } set { _steering.SteeringTypeId = value; } }
        public bool AirCond { get { return _airCond.Checked; } set { _airCond.Checked = value; } }
        public bool ClientOwnVehicle { get { return _ownVehicle.Checked; } set { _ownVehicle.Checked = value; } }
        public bool Discontinued { get { return _discontinued.Checked; } set { _discontinued.Checked = value; } }
        /// <summary>
        /// Returns the selected item's name, or an empty string when nothing is selected or the
        /// item isn't a VehicleMake; Model works the same way.
        /// </summary>
        public string Make { get { var make = _make.SelectedItem as VehicleMake; return make == null ? string.Empty : make.Make; } }
        public string Model { get { var model = _model.SelectedItem as VehicleModel; return model == null ? string.Empty : model.Model; } }
        public string CustomerName { get { return _owner.Text; } }
        public bool AllowEditOwner { set { _owner.Enabled = value; } }

        public void Setup()
        {
            // If the response fails, the owner combo keeps its previous data source and no message
            // is shown.
            var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest());
            if (response.Success) _owner.DataSource = response.Customers;
            _make.Setup();
            _model.Setup();
            _fuel.Setup();
            _transmission.Setup();
            _combustion.Setup();
            _steering.Setup();
        }

        public void InitialFocus()
        {
            // Focus starts on the registration box rather than on the owner combo.
            _registration.Focus();
        }
    }
}
