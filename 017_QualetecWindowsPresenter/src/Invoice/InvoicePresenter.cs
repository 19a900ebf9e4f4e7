/*
 * Drives an invoice or credit-note form: it binds an invoice DTO to the view's invoice control,
 * copies edits back before saving, and reacts to view events for line items, customer, vehicle,
 * payment term and payments. PreparePresenter attaches the event handlers, then sets defaults,
 * then runs the base preparation; Dispose detaches the same handlers. Actions that need a stored
 * invoice (adding line items on a new form, receiving or issuing payment, creating a credit note)
 * first call AutoSaved and stop if that save fails. Lookups go through Agent services, and
 * failures usually end in a warning dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Customer;
using Qualetec.Windows.View.Customer;
using Qualetec.Windows.View.Invoice;
using Qualetec.Observer;
using ObserverHelper = Qualetec.Observer.ObserverHelper;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Windows.Presenter.Invoice
{
    using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
    using PaymentTerm = Qualetec.DorlaBex.Service.Common.DTO.PaymentTerm;
    using Vehicle = Qualetec.DorlaBex.Service.Common.DTO.Vehicle;
	public abstract class InvoicePresenter : ModePresenter<IInvoiceView>
	{
		/// <summary>
		/// Options the form was opened with; it may be null, which PrepareDefaultValues checks
		/// before reading it.
		/// </summary>
		private InvoiceCommandInfo commandInfo;

		/// <summary>
		/// Raised with the current invoice id just before a payment is issued, or after a credit
		/// note is created, so listeners can react to the change.
		/// </summary>
		public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

		protected InvoicePresenter(IInvoiceView view, InvoiceCommandInfo commandInfo)
			: base(view)
		{
			this.commandInfo = commandInfo;
		}

		/// <summary>
		/// The invoice being shown; PrepareDefaultValues reads it outside New mode, so it must be
		/// set before PreparePresenter in that case.
		/// </summary>
		protected Qualetec.DorlaBex.Service.Common.DTO.Invoice Invoice { get; set; }

		protected InvoiceCommandInfo CommandInfo
		{
			get
			{
				return commandInfo;
			}
		}

		/// <summary>
		/// Passed to the invoice control in PrepareDefaultValues to set whether inactive customers
		/// are included.
		/// </summary>
		protected bool? IncludeInActiveCustomer { get; set; }

		#region Public Members

		/// <summary>
		/// Handlers are attached before defaults are set, so any change events that setting the
		/// defaults raises already reach this presenter.
		/// </summary>
		public override void PreparePresenter()
		{
			AddEventHandlers();
			PrepareDefaultValues();
			base.PreparePresenter();
		}

		#endregion

		protected override void InitializeData()
		{
			SetTitle();
			base.InitializeData();
		}

		/// <summary>
		/// Copies the control's values into Invoice first, then the cash-sales fields, which apply
		/// only to the cash-sales customer.
		/// </summary>
		protected override void ProcessDataTobeSaved()
		{
			Windows.Common.Utilities.DataUpdate<IInvoiceControl, Qualetec.DorlaBex.Service.Common.DTO.Invoice>(View.InvoiceControl, Invoice);
			ProcessCashSalesInvoiceDataTobeSaved();
		}

		/// <summary>
		/// The control is cast with 'as'. The extra fields are copied only when the invoice's
		/// customer is the session's cash-sales customer.
		/// </summary>
		protected virtual void ProcessCashSalesInvoiceDataTobeSaved()
		{
			if (Invoice.CustomerId == ApplicationSession.CashSalesCustomerId)
			{
				Qualetec.Windows.Common.Utilities.DataUpdate<ICashSalesInvoiceControl, IInvoice>(View.InvoiceControl as ICashSalesInvoiceControl, Invoice);
			}
		}

		protected override bool IsDataValid(NotifyType notifyType)
		{
			// The invoice control is validated only when the base checks pass, so its own
			// validation messages do not add to earlier failures.
			bool isValid = base.IsDataValid(notifyType);
			if (isValid)
			{
				isValid = View.InvoiceControl.IsValid();
			}
			return isValid;
		}

		protected virtual void InitializeInvoiceData()
		{
			Windows.Common.Utilities.DataBind<IInvoice, IInvoiceControl>(Invoice, View.InvoiceControl);
			View.InvoiceControl.DefaultInvoiceTo = Invoice.CustomerId;
			// Receiving payment is allowed only while the invoice is Open or PartiallyPaid.
			View.AllowReceivePayment = (Invoice.StatusId == (int)TordeMex.InvoiceStatus.Open || Invoice.StatusId == (int)TordeMex.InvoiceStatus.PartiallyPaid);
			// Issuing payment needs all three: a credit note, Open status, and a form not in View
			// mode.
			View.AllowIssuePayment = (Invoice.InvoiceType == (int)TordeMex.InvoiceType.CreditNote
				&& Invoice.StatusId == (int)TordeMex.InvoiceStatus.Open && View.FormMode != FormMode.View) ? true : false;
			InitializeInvoiceTotal();
		}

		protected virtual void InitializeCashInvoiceData()
		{
			if (Invoice.CustomerId == ApplicationSession.CashSalesCustomerId)
			{
				Qualetec.Windows.Common.Utilities.DataBind<IInvoice, ICashSalesInvoiceControl>(Invoice, View.InvoiceControl as ICashSalesInvoiceControl);
			}
		}

		/// <summary>
		/// The total is derived rather than read, for example Subtotal 100 and TaxTotal 15 show a
		/// Total of 115.
		/// </summary>
		protected void InitializeInvoiceTotal()
		{
			View.InvoiceControl.Subtotal = Invoice.Subtotal;
			View.InvoiceControl.TaxTotal = Invoice.TaxTotal;
			View.InvoiceControl.Total = (Invoice.Subtotal + Invoice.TaxTotal);
		}

		/// <summary>
		/// Looks up the invoice by the view's UniqueId. A failed lookup shows a warning, and the
		/// first invoice in the response (or null) is still returned.
		/// </summary>
		protected Qualetec.DorlaBex.Service.Common.DTO.Invoice GetInvoice()
		{
			var responce = Agent.AccountReceivableService.FindInvoice(new FindInvoiceRequest()
			{
				InvoiceId = View.UniqueId,
			});

			if (!responce.Success)
			{
				ApplicationManager.MessageShowWarning(responce.Message, string.Format("Unable to loade {0}", "WorkOrder"));
			}
			return responce.Invoices.FirstOrDefault();
		}

		/// <summary>
		/// Publishes a one-element record-changed event for the current invoice with the given
		/// state.
		/// </summary>
		protected void NotifyChanged(RecordState recordState)
		{
			ObserverHelper.GetEvent<Qualetec.Observer.EventNotification.RecordChangedEvent<DorlaBex.Service.Common.DTO.Invoice>>().Publish(new Qualetec.Observer.EventArgs.RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Invoice>(
						new DorlaBex.Service.Common.DTO.Invoice[] { Invoice }, recordState));
		}

		/// <summary>
		/// Saves only when the whole view is valid. OnSaved runs only after a successful save, and
		/// the result tells callers whether they may go on.
		/// </summary>
		protected virtual bool AutoSaved()
		{
			bool isSaved = false;
			if (View.IsValid())
			{
				isSaved = SaveData(NotifyType.ToStatus);
				if (isSaved)
				{
					OnSaved();
				}
			}
			return isSaved;
		}

		protected void DisplayVehicle(Guid? vehicleId)
		{
			// Runs only when the command options ask for it and a non-empty vehicle id is given. A
			// null id counts as Guid.Empty here.
			if (CommandInfo.DisplayVehicleOnInvoiceCreated && vehicleId.GetValueOrDefault() != Guid.Empty)
			{
				if (ApplicationManager.MessageShowYesNo("Do you want to update vehicle details?", "Vehicle Details") ==
					DialogResult.No)
					return;
				// The finally block resets the busy indicator even when the vehicle editor throws.
				try
				{
					ApplicationManager.ApplicationBusy(true);
					ApplicationManager.Manager<IVehicleManager>().Execute
						(new EditCommand(new VehicleCommandInfo()
						{
							UniqueId = vehicleId.Value
						}, ApplicationManager.GetFormDisplayMode(View as Form), SavingType.Lazy));
				}
				finally
				{
					ApplicationManager.ApplicationBusy(false);
				}
			}
		}

		#region Private Methods

		/// <summary>
		/// Every subscription here has a matching removal in RemoveEventHandlers; keep the two
		/// lists in step.
		/// </summary>
		protected virtual void AddEventHandlers()
		{
			View.InvoiceControl.GridActionClick += View_GridActionClick;
			View.InvoiceControl.LineItemsControl.AddTextHeading += LineItemsControl_AddTextHeading;
			View.InvoiceControl.InvoiceToChanged += View_InvoiceToChanged;
			View.InvoiceControl.VehicleChanged += InvoiceControl_VehicleChanged;
			View.IssuePayment += View_IssuePayment;
			View.ReceivePayment += View_ReceivePayment;
			View.CreateCreditNote += View_CreateCreditNote;
			// Payment term and invoice date both go to one handler because the due date depends on
			// both.
			View.InvoiceControl.PaymentTermChanged += InvoiceControl_PaymentTermChanged;
			View.InvoiceControl.InvoiceDateChanged += InvoiceControl_PaymentTermChanged;
		}

		protected virtual void RemoveEventHandlers()
		{
			View.InvoiceControl.GridActionClick -= View_GridActionClick;
			View.InvoiceControl.LineItemsControl.AddTextHeading -= LineItemsControl_AddTextHeading;
			View.InvoiceControl.InvoiceToChanged -= View_InvoiceToChanged;
			View.InvoiceControl.VehicleChanged -= InvoiceControl_VehicleChanged;
			View.IssuePayment -= View_IssuePayment;
			View.ReceivePayment -= View_ReceivePayment;
			View.CreateCreditNote -= View_CreateCreditNote;
			View.InvoiceControl.PaymentTermChanged -= InvoiceControl_PaymentTermChanged;
			View.InvoiceControl.InvoiceDateChanged -= InvoiceControl_PaymentTermChanged;
		}

		private void View_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
		{
			switch (buttonType)
			{
				case ButtonType.AddNew:
					OnAddLineItem();
					break;
				case ButtonType.Edit:
					OnEditLineItem();
					break;
				case ButtonType.Delete:
					OnDeleteLineItem();
					break;
				// Button types other than AddNew, Edit and Delete throw.
				default:
					throw new NotImplementedException("");
			}
		}

		private void View_InvoiceToChanged(object sender, EventArgs e)
		{
			Guid customerId = View.InvoiceControl.InvoiceTo;
			// An empty customer selection is ignored, so payment terms are not cleared.
			if (!customerId.Equals(Guid.Empty))
			{
				OnInvoiceToChanged(customerId);
			}
		}

		private void InvoiceControl_VehicleChanged(object sender, EventArgs e)
		{
			Guid vehicleId = View.InvoiceControl.VehicleId;
			if (!vehicleId.Equals(Guid.Empty))
			{
				OnVehicleChanged(vehicleId);
			}
		}

		private void View_IssuePayment(object sender, EventArgs e)
		{
			OnIssuePayment();
		}

		private void View_ReceivePayment(object sender, EventArgs e)
		{
			OnReceivePayment();
		}

		private void View_CreateCreditNote(object sender, System.EventArgs e)
		{
			OnCreateCreditNote();
		}

		private void InvoiceControl_PaymentTermChanged(object sender, EventArgs e)
		{
			CalculateInvoiceDueDate();
		}

		/// <summary>
		/// Asks the service for the selected term and derives the due date from the control's
		/// invoice date plus the term's due type and day count. An empty term id does nothing.
		/// </summary>
		protected void CalculateInvoiceDueDate()
		{
			Guid paymentTermId = View.InvoiceControl.PaymentTermId;
			if (!paymentTermId.Equals(Guid.Empty))
			{
				FindPaymentTermResponse responce = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()
				{
					Id = paymentTermId
				});

				if (responce.Success)
				{
					PaymentTerm paymentTerm = responce.PaymentTerms.FirstOrDefault();
					View.InvoiceControl.DueDate = DorlaBex.Service.Common.Helper.CalculateDueDate(View.InvoiceControl.InvoiceDate, 
												(TordeMex.PaymentTermType)paymentTerm.DueId, paymentTerm.DaysDue);
				}
				else
				{
					ApplicationManager.MessageShowWarning(responce.Message, "Qualetec workshop");
				}
			}
		}

		protected void PrepareDefaultValues()
		{
			DisplayCreditNote();
			View.InvoiceControl.IncludeInActiveCustomer = IncludeInActiveCustomer;
			if (CommandInfo != null)
			{
				// In New mode the cash-sale flag comes from the command's CustomerId (null becomes
				// Guid.Empty); otherwise it comes from the loaded invoice.
				var invoiceTo = View.FormMode == FormMode.New ?
												CommandInfo.CustomerId.GetValueOrDefault().Equals(ApplicationSession.CashSalesCustomerId) :
												Invoice.CustomerId.Equals(ApplicationSession.CashSalesCustomerId);
				View.InvoiceControl.IsCashSaleInvoice = invoiceTo;
			}

			// Credit-note status can come from either the command options or the loaded invoice.
			// Credit notes hide the due date and show Issue Payment.
			if ((CommandInfo != null && CommandInfo.InvoiceType == TordeMex.InvoiceType.CreditNote) ||
				(Invoice != null && Invoice.InvoiceType == (int)TordeMex.InvoiceType.CreditNote))
			{
				View.InvoiceControl.DisplayDueDate = false;
				View.DisplayIssuePayment = true;
			}
			else
			{
				// A new form cannot create a credit note.
				View.AllowCreateCreditNote = View.FormMode != FormMode.New;
				View.DisplayIssuePayment = false;
			}
			// Invoice and due dates are reset to now on every preparation, before any data
			// binding.
			View.InvoiceControl.InvoiceDate = DateTime.Now;
			View.InvoiceControl.DueDate = DateTime.Now;
			var companyResponce = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());
			// If the company lookup fails, the control keeps its current tax type.
			if (companyResponce.Success)
			{
				View.InvoiceControl.TaxType = companyResponce.CompanyInfo.TaxType;
			}
		}

		/// <summary>
		/// Create Credit Note is shown only for a saved invoice that is not itself a credit note
		/// and whose status is neither Open nor PartiallyPaid.
		/// </summary>
		private void DisplayCreditNote()
		{
			if (View.FormMode == FormMode.New)
			{
				View.DisplayCreateCreditNote = false;
			}
			else
			{
				if (Invoice.InvoiceType == (int)TordeMex.InvoiceType.CreditNote ||
					Invoice.StatusId == (int)TordeMex.InvoiceStatus.Open ||
						Invoice.StatusId == (int)TordeMex.InvoiceStatus.PartiallyPaid)
				{
					View.DisplayCreateCreditNote = false;
				}
				else
				{
					View.DisplayCreateCreditNote = true;
				}
			}
		}

		private void OnAddLineItem()
		{
			bool isSaved = true;
			// On a new form the invoice is saved first, so that the line item refers to a stored
			// Invoice.Id; if the save fails, no editor opens.
			if (View.FormMode == FormMode.New)
			{
				isSaved = AutoSaved();
			}

			if (isSaved)
			{
				var addCommand = new AddCommand(SavingType.Auto, FormModal.Modal, new LineItemCommandInfo()
				{
					ActionId = Invoice.Id,
					LineItemType = TordeMex.LineItemType.Invoice,
					DefaultPricingLevel = GetCustomerDefaultPricingLevel(Invoice.InvoiceTo)
				});
				ApplicationManager.Manager<ILineItemManager>().Execute(addCommand);
			}
		}

		/// <summary>
		/// Follows the same save-first rule as OnAddLineItem, but adds a text header placed next to
		/// the selected line.
		/// </summary>
		private void LineItemsControl_AddTextHeading(object sender, System.EventArgs e)
		{
			bool isSaved = true;
			if (View.FormMode == FormMode.New)
			{
				isSaved = AutoSaved();
			}

			if (isSaved)
			{
				LineItemCommandInfo info = new LineItemCommandInfo()
				{
					ActionId = Invoice.Id,
					LineItemType = TordeMex.LineItemType.Invoice,
					LineItemSubType = TordeMex.LineItemSubType.TextHeader,
					AdjuscentRecordId = GetAdjuscentId()
				};

				var addCommand = new AddCommand(SavingType.Lazy, FormModal.Modal, info);
				ApplicationManager.Manager<ILineItemManager>().Execute(addCommand);
			}
		}

		/// <summary>
		/// Returns the selected line's id, or null when nothing is selected.
		/// </summary>
		private Guid? GetAdjuscentId()
		{
			var selected = View.InvoiceControl.LineItemsControl.SelectedLineItem;
			return selected == null ? (Guid?)null : selected.Id;
		}

		private void OnEditLineItem()
		{
			var selected = View.InvoiceControl.LineItemsControl.SelectedLineItem;
			// With no selected line, nothing is edited.
			if (selected == null)
				return;
			ApplicationManager.Manager<ILineItemManager>().Execute
			(
				new EditCommand(new LineItemCommandInfo()
				{
					UniqueId = selected.Id,
					LineItemType = TordeMex.LineItemType.Invoice,
					LineItemSubType = (TordeMex.LineItemSubType)selected.LineItemSubType
				}, FormModal.Modal, SavingType.Lazy)
			);
		}

		private void OnDeleteLineItem()
		{
			DorlaBex.Service.Common.DTO.LineItem selected = View.InvoiceControl.LineItemsControl.SelectedLineItem;
			if (selected != null)
			{
				if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?",
					"Delete LineItem") == System.Windows.Forms.DialogResult.Yes)
				{
					try
					{
						ApplicationManager.ApplicationBusy(true);
						// The delete goes through the line-item manager with a callback. On
						// success a Deleted record event is published for the removed line, so
						// observers can refresh.
						ApplicationManager.Manager<ILineItemManager>().Execute(
							new DeleteCommand(selected.Id),
							new ExecuteService<Agent>((lineItemAgent) =>
							{
								var responce = Agent.LineItemService.DeleteLineItem(new DeleteLineItemRequest()
								{
									LineItemIds = new Guid[] { selected.Id }
								});

								if (responce.Success)
								{
									ObserverHelper.GetEvent<
										Qualetec.Observer.EventNotification.RecordChangedEvent<DorlaBex.Service.Common.DTO.LineItem>>().
										Publish(new Qualetec.Observer.EventArgs.RecordChangedEventArgs<DorlaBex.Service.Common.DTO.LineItem>(
										new DorlaBex.Service.Common.DTO.LineItem[] { selected },
															Qualetec.Observer.RecordState.Deleted));
								}
								else
								{
									ApplicationManager.MessageShowWarning(responce.Message, "Unable to delete LineItem");
								}
							}
						));
					}
					finally
					{
						ApplicationManager.ApplicationBusy(false);
					}
				}
			}
		}

		private void OnReceivePayment()
		{
			// The invoice must save first; otherwise no payment form opens.
			if (!AutoSaved())
				return;

			// The amount is the unpaid balance. For example, Subtotal 100 plus TaxTotal 10 minus
			// PaidAmount 30 gives 80.
			var addCommand = new AddCommand(SavingType.Lazy, FormModal.Modal, new PaymentCommandInfo()
			{
				EntityId = Invoice.InvoiceTo,
				Amount = (Invoice.Subtotal + Invoice.TaxTotal) - Invoice.PaidAmount,
				TransactionId = Invoice.Id,
				IsCashSalesEntity = Invoice.InvoiceTo == ApplicationSession.CashSalesCustomerId
			});

			ApplicationManager.Manager<IReceivePaymentManager>().Execute(addCommand);
		}

		private void OnCreateCreditNote()
		{
			if (!AutoSaved())
				return;

			try
			{
				ApplicationManager.ApplicationBusy(true);

				// The service creates the credit note from the saved invoice. On success the new
				// credit note opens for editing by its returned id.
				var responce = Agent.AccountReceivableService.CreateCreditNote(new CreateCreditNoteRequest()
				{
					InvoiceId = Invoice.Id
				});

				if (responce.Success)
				{
					// Listeners are told about the original invoice id before the credit note
					// editor opens.
					if (ItemExecuted != null)
					{
						ItemExecuted(new ItemExecuteEventArgs(Invoice.Id, SavingType.Lazy));
					}

					var editCommand = new EditCommand(new InvoiceCommandInfo()
					{
						UniqueId = responce.CreditNoteId
					});

					ApplicationManager.Manager<IInvoiceManager>().Execute(editCommand);
				}
				else
				{
					ApplicationManager.MessageShowWarning(responce.Message, "Qualetec workshop");
				}
			}
			finally
			{
				ApplicationManager.ApplicationBusy(false);
			}

		}

		private void OnIssuePayment()
		{
			if (!AutoSaved())
				return;

			// ItemExecuted fires before the payment form opens.
			if (ItemExecuted != null)
			{
				ItemExecuted(new ItemExecuteEventArgs(Invoice.Id, SavingType.Lazy));
			}

			var addCommand = new AddCommand(SavingType.Lazy, FormModal.Modal, new PaymentCommandInfo()
			{
				EntityId = Invoice.CustomerId,
				Amount = Math.Abs(Invoice.Subtotal + Invoice.TaxTotal),
				Memo = string.Format("Credit from {0}", Invoice.InvoiceNumber),
				TransactionId = Invoice.Id,
				TransactionType = TransactionType.Invoice,
				IsCashSalesEntity = Invoice.CustomerId == ApplicationSession.CashSalesCustomerId
			});

			ApplicationManager.Manager<IIssuePaymentManager>().Execute(addCommand);
		}

		/// <summary>
		/// Copies the customer's payment term into the control. A customer without a term gives
		/// Guid.Empty, which CalculateInvoiceDueDate skips.
		/// </summary>
		protected void OnInvoiceToChanged(Guid customerId)
		{
			var response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
			{
				CustomerId = customerId
			});

			DorlaBex.Service.Common.DTO.Customer customer = response.Success ? response.Customers.FirstOrDefault() : null;
			if (customer != null)
				View.InvoiceControl.PaymentTermId = customer.PaymentTermId.GetValueOrDefault();
		}

		/// <summary>
		/// Shows the vehicle's mileage as text when the vehicle is found; otherwise the field is
		/// left unchanged.
		/// </summary>
		protected void OnVehicleChanged(Guid vehicleId)
		{
			var vehicle = GetVehicle(vehicleId);
			if (vehicle != null)
				View.InvoiceControl.Mileage = vehicle.Mileage.ToString();

		}

		/// <summary>
		/// Returns null when the lookup fails or finds nothing.
		/// </summary>
		protected static Vehicle GetVehicle(Guid vehicleId)
		{
			var vehicleResponce = Agent.AccountReceivableService.FindVehicle(new FindVehicleRequest()
			{
				VehicleId = vehicleId
			});
			return vehicleResponce.Success ? vehicleResponce.Vehicles.FirstOrDefault() : null;
		}

		/// <summary>
		/// Stays null when the customer lookup fails.
		/// </summary>
		private int? GetCustomerDefaultPricingLevel(Guid customerId)
		{
			int? pricingLevel = null;
			FindCustomerResponse response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
				{
					CustomerId = customerId
				});

			if (response.Success)
			{
				pricingLevel = response.Customers.FirstOrDefault().DefaultPricingLevel;
			}

			return pricingLevel;
		}


		#endregion

		protected override void Dispose(bool disposing)
		{
			// Handlers are removed only on explicit disposal, before the base class disposes.
			if (disposing)
			{
				RemoveEventHandlers();
			}
			base.Dispose(disposing);
		}

	}
}
