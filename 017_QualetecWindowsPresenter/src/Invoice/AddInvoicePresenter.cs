/*
 * Creates a customer invoice or credit note and pre-fills the form from the command info.
 * Initialization sets the customer, the bill-to and the due date, picks the given vehicle or the
 * customer's only vehicle, and then reads the vehicle preferences. While the form is open,
 * choosing a customer fills an empty bill-to. At save a fresh Invoice of the chosen type is built
 * and sent to the receivable service; on success, listeners are told and the vehicle display is
 * triggered with the stored preference.
 */
using System;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Invoice;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using System.Collections.Generic;
using Qualetec.Observer;
using Qualetec.Windows.Interfaces;
namespace Qualetec.Windows.Presenter.Invoice
{
    using Invoice = Qualetec.DorlaBex.Service.Common.DTO.Invoice;
    public class AddInvoicePresenter : InvoicePresenter
    {

        #region field

        /// <summary>
        /// Read once from the vehicle maintenance preferences during initialization and handed to the command
        /// info in OnSaved.
        /// </summary>
        private bool _displayVehicleOnInvoiceCreated;

        #endregion


        #region event

        public override event ExecuteItemHandler Executed;

        #endregion

        #region constructor

        public AddInvoicePresenter(IInvoiceView view, InvoiceCommandInfo commandInfo)
            : base(view, commandInfo)
        {

        }


        #endregion
        #region method

        public override void PreparePresenter()
        {
            IncludeInActiveCustomer = false;

            base.PreparePresenter();
        }
        protected override void InitializeData()
        {
            InitializeControl();
            base.InitializeData();
            InitializeInvoicePreference();
            View.InvoiceControl.InitialFocus();

        }

        private void InitializeInvoicePreference()
        {
            Dictionary<string, PreferenceValue> vehiclePreferenceValues = GetVehiclePreference();
            // Requires a preference with exactly this description whose value is a bool; a missing
            // key or a different value type throws here.
            _displayVehicleOnInvoiceCreated = (bool)vehiclePreferenceValues["DisplayVehicleOnInvoiceCreated"].Value;
        }
        protected override void AddEventHandlers()
        {
            base.AddEventHandlers();
            View.InvoiceControl.SalesCustomerChanged += AddWorkOrderPresenter_SalesCustomerChanged;
        }

        protected override void RemoveEventHandlers()
        {
            base.RemoveEventHandlers();
            View.InvoiceControl.SalesCustomerChanged -= AddWorkOrderPresenter_SalesCustomerChanged;
        }

        private void AddWorkOrderPresenter_SalesCustomerChanged(object sender, EventArgs e)
        {
            // Fills the bill-to only while it is still empty, so a bill-to already chosen is kept:
            // pick customer A with no bill-to and both become A; switch to B and the bill-to stays
            // A.
            if (View.InvoiceControl.CustomerId != Guid.Empty && View.InvoiceControl.InvoiceTo == Guid.Empty)
            {
                View.InvoiceControl.DefaultInvoiceTo = View.InvoiceControl.CustomerId;
                View.InvoiceControl.InvoiceTo = View.InvoiceControl.CustomerId;
            }
        }
        private void InitializeControl()
        {
            if (CommandInfo == null)
            {
                return;
            }
            // The bill-to and its default start as the customer, and the due date is computed
            // after the bill-to change has been handled.
            if (CommandInfo.CustomerId != null)
            {
                View.InvoiceControl.CustomerId = (Guid)CommandInfo.CustomerId;
                View.InvoiceControl.InvoiceTo = CommandInfo.CustomerId.Value;
                View.InvoiceControl.DefaultInvoiceTo = CommandInfo.CustomerId.Value;
                OnInvoiceToChanged(CommandInfo.CustomerId.Value);
                CalculateInvoiceDueDate();
            }
            // A given vehicle takes precedence; otherwise the customer's only vehicle, if there is
            // one, is looked up.
            if (CommandInfo.VehicleId != null)
            {
                View.InvoiceControl.VehicleId = (Guid)CommandInfo.VehicleId;
                OnVehicleChanged(CommandInfo.VehicleId.Value);
            }
            else
                InitializeDefaultCustomerVehicle();
            if (CommandInfo.AllowEditCustomer != null)
            {
                View.InvoiceControl.AllowEditCustomer = (bool)CommandInfo.AllowEditCustomer;
            }
        }
        protected override void ProcessDataTobeSaved()
        {
            // A new Invoice of the chosen type is made on every save, before the base step runs on
            // it; the number is set afterwards so it replaces anything the base step assigns.
            Invoice = Invoice.CreateNew(GetInvoiceType());

            base.ProcessDataTobeSaved();

            Invoice.InvoiceNumber = "<<Generated>>";
        }

        protected override bool Execute()
        {
            AddInvoiceResponse response = Agent.AccountReceivableService.AddInvoice(new AddInvoiceRequest() { Invoice = Invoice });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, string.Format("Unable to save {0}", "Invoice"));
            }

            return response.Success;
        }

        protected override  void OnSaved()
        {
            // The vehicle id is read before listeners are called and the change is announced, then
            // passed to DisplayVehicle once the stored preference is set.
            Guid? vehicleId = Invoice.VehicleId;
            if (Executed != null)
            {
                Executed(Invoice.Id);
            }
            NotifyChanged(RecordState.Added);
            if (CommandInfo != null)
            {
                CommandInfo.DisplayVehicleOnInvoiceCreated = _displayVehicleOnInvoiceCreated;
                DisplayVehicle(vehicleId);
            }

        }

        protected override void SetTitle()
        {
            if (CommandInfo!=null && CommandInfo.InvoiceType == TordeMex.InvoiceType.CreditNote)
            {
                View.Title = "Add Customer Credit Note";
            }
            else
            {
                View.Title = "Add Invoice";
            }
        }

        private TordeMex.InvoiceType GetInvoiceType()
        {
            if (CommandInfo != null)
            {
                return CommandInfo.InvoiceType;
            }
            else
            {
                return TordeMex.InvoiceType.Invoice;
            }
        }
        private void InitializeDefaultCustomerVehicle()
        {
            if (CommandInfo.CustomerId == null)
                return ;
            var response = Agent.AccountReceivableService.FindVehicle(new FindVehicleRequest() { ClientId = CommandInfo.CustomerId.Value });
            // Exactly one vehicle is needed: a customer with none or with two leaves the vehicle
            // empty, and a failed lookup changes nothing.
            if (response.Success && response.Vehicles.Count() == 1)
            {
                var vehicleId =response.Vehicles.FirstOrDefault().Id;
                View.InvoiceControl.VehicleId = vehicleId;
                OnVehicleChanged(vehicleId);


            }
        }
        private Dictionary<string, PreferenceValue> GetVehiclePreference()
        {
            PreferenceValue[] preferenceValues = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest() { PreferenceType = (int)TordeMex.PreferenceType.VehicleMaintenance }).PreferenceValues;
            // Keyed by description, so two preferences with the same description make ToDictionary
            // throw.
            return preferenceValues.ToDictionary(p => p.PreferenceDescription);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the customer-change handler added in AddEventHandlers so the view stops
                // calling into this presenter.
                RemoveEventHandlers();
            }
            base.Dispose(disposing);
        }




        #endregion
    }

}
