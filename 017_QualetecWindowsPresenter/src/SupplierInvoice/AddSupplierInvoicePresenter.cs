/*
 * Drives the add-new form of the supplier invoice screen. InitializeData applies the command
 * info's defaults inside a view binding batch, then runs the base initialization.
 * ProcessDataTobeSaved makes sure an invoice object exists, and Execute sends it to the
 * accounts-payable service. OnSaved raises Executed with the invoice id and publishes change
 * notifications. The command info's invoice type sets both the title and the type of a newly
 * created invoice; without command info, the title says Invoice and the type is Bill.
 */
using System.Collections.Generic;
using Qualetec.Windows.View.SupplierInvoice;
using Qualetec.Windows.Common.Events;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Controls;

namespace Qualetec.Windows.Presenter.SupplierInvoice
{
    using SupplierInvoice = Qualetec.DorlaBex.Service.Common.DTO.SupplierInvoice;
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    public class AddSupplierInvoicePresenter : SupplierInvoicePresenter
    {
        public AddSupplierInvoicePresenter(ISupplierInvoiceView view, SupplierInvoiceCommandInfo commandInfo)
            : base(view, commandInfo)
        {

        }

        /// <summary>
        /// Filled only when the command info supplies an invoice; otherwise stays null. It is
        /// cleared when the presenter is disposed.
        /// </summary>
        AsyncBindingList<LineItem> _lineItems;

        public override event ExecuteItemHandler Executed;

        protected override void InitializeData()
        {
            View.BeginDataBinding();

            // Runs before base.InitializeData, so the command-supplied invoice is already assigned
            // when the base initialization runs.
            InitializeDefaultValues();
            base.InitializeData();

            View.EndDataBinding();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Nothing came from the command info, so a new invoice is created with the command's
            // invoice type, or Bill when there is no command info.
            if (base.SupplierInvoice == null)
            {
                base.SupplierInvoice = SupplierInvoice.CreateNew(this.GetInvoiceType());
            }   
            base.ProcessDataTobeSaved();            
        }


        protected override bool Execute()
        {
            var response = Agent.AccountPayableService.AddSupplierInvoice(new AddSupplierInvoiceRequest()
                {
                    SupplierInvoice = this.SupplierInvoice
                });

            // On failure the service message is shown as a warning, and false is returned.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, string.Format("Unable to save {0}", "Supplier Invoice"));
            }


            return response.Success;
        }

        protected override void OnSaved()
        {
            // Raised only when something has subscribed.
            if (Executed != null)
            {
                Executed(SupplierInvoice.Id);
            }
            
            this.NotifyChanged(RecordState.New);

            // The New-record notification is always sent, but the conversion event is published
            // only for order-to-invoice commands.
            if (CommandInfo != null && CommandInfo.OrderToInvoice)
            {
                this.NotifyConvertedToInvoice();
            }
        }

        private void NotifyConvertedToInvoice()
        {
            ObserverHelper.GetEvent<ConvertedOrderToBillEvent>()
                .Publish(new ConvertedOrderToBillEventArgs(null, this.SupplierInvoice));
        }

        protected override void SetTitle()
        {
            if (CommandInfo != null && CommandInfo.InvoiceType == TordeMex.InvoiceType.CreditNote)
            {
                View.Title = "Add Supplier Credit Note";
            }
            else
            {
                View.Title = "Add Supplier Invoice";
            }
        }

        private void InitializeDefaultValues()
        {
            // Set before the null check, so line items stay read-only even when there is no
            // command info.
            View.SupplierInvoice.LineItemsControl.AllowDelete = false;
            View.SupplierInvoice.LineItemsControl.AllowEdit = false;

            if (CommandInfo == null)
            {
                return;
            }

            SupplierInvoice = CommandInfo.SupplierInvoice;

            // Line items are copied only when an invoice is supplied. The supplier id and supplier
            // editability below are applied on their own, whenever they have values.
            if (this.SupplierInvoice != null)
            {
                this.InitializeSupplierInvoiceData();

                _lineItems = View.SupplierInvoice.LineItemsControl.CreateSource();
                _lineItems.AddRange(this.CommandInfo.LineItems);
            }

            if (CommandInfo.SupplierId.HasValue)
            {
                View.SupplierInvoice.SupplierId = CommandInfo.SupplierId.Value;
            }
            if (CommandInfo.AllowEditSupplier.HasValue)
            {
                View.SupplierInvoice.AllowEditSupplier = CommandInfo.AllowEditSupplier.Value;
            }
        }

        private TordeMex.InvoiceType GetInvoiceType()
        {
            if (this.CommandInfo != null)
            {
                return CommandInfo.InvoiceType;
            }
            return TordeMex.InvoiceType.Invoice;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _lineItems = null;
            }
            base.Dispose(disposing);
        }
    }
}
