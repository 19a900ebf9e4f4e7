/*
 * Adds the core plug-in's ribbon buttons and form tab pages to the host application, and registers
 * its window managers. Initialization runs in a fixed order: ribbon bars first, then tab pages for
 * the manager forms, then manager configurations are handed to the shared loader and loaded.
 * Ribbon bars and tab pages are only appended to the inherited RibbonBars and Tabs collections.
 * Each click handler later fetches a manager through ApplicationManager and executes a
 * SearchCommand on it. The booking and GST return buttons are added only after a desktop license
 * passes validation through the company service, and the GST button also needs the current culture
 * to be en-NZ.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using LicenseType = TordeMex.LicenseType;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Plugins.Core.Managers;
using Qualetec.Plugins.Core.Properties;
using Qualetec.Windows;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Common.Plugins.Conditions;
using Qualetec.Windows.Common.PluginControl;
using Qualetec.Windows.Desktop.Controls.Color;
using Qualetec.Windows.Desktop.Controls.Contact;
using Qualetec.Windows.Desktop.Controls.Vehicle;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Builder;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Presentation.Customer.Controls;
using Qualetec.Windows.Presentation.Customer.Tables;
using Qualetec.Windows.Presentation.Document.Controls;
using Qualetec.Windows.Presentation.Document.Photo.Controls;
using Qualetec.Windows.Presentation.Employee.Controls;
using Qualetec.Windows.Presentation.History.Controls;
using Qualetec.Windows.Presentation.Invoice.Controls;
using Qualetec.Windows.Presentation.Note;
using Qualetec.Windows.Presentation.Note.Controls;
using Qualetec.Windows.Presentation.PurchaseOrder.Controls;
using Qualetec.Windows.Presentation.Privilege.Controls;
using Qualetec.Windows.Presentation.Receive.Controls;
using Qualetec.Windows.Presentation.SupplierInvoice.Controls;
using Qualetec.Windows.Presentation.Vehicle.Controls;

namespace Qualetec.Plugins.Core
{
	/// <summary>
	/// The core plug-in class
	/// </summary>
	class CorePlugin : Plugin
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CorePlugin()
			: base("CorePlugin")
		{
		}

		/// <summary>
		/// Initializes the plug-in
		/// </summary>
		public override void PluginInitialize()
		{
			// Ribbon bars and tabs are queued before RegisterManagers calls Load on the manager
			// loader; none of these steps removes anything already registered.
			BuildRebbonBar();
			BuildTabs();
			RegisterManagers();
		}

		#region Private methods

		/// <summary>
		/// Build rebbon bar
		/// </summary>
		private void BuildRebbonBar()
		{
			// The general ribbon is always added, but the professional ribbon calls ValidLicense,
			// so building ribbons makes company service calls at startup.
			GeneralRibbon();
			ProfessionalRibbon();
		}

		/// <summary>
		/// Contructs the tabs
		/// </summary>
		private void BuildTabs()
		{
			// A single condition object, built with the AnyFormMode check type over Insert and
			// Edit, is added to every tab created below and in the helper methods.
			var condition = new PluginConditionContext(PluginConditionContext.ContextCheckType.AnyFormMode,
				FormMode.Insert, FormMode.Edit);

			//Customer Manager tabs
			var pluginTab = new PluginTab("CustomerManager", true, Customer.TabCustomer);
			// A builder instance is passed instead of a control type so the contact grid can be
			// given an entity type; the supplier contacts tab uses the same builder with the
			// supplier type.
			pluginTab.TabItems.Add(new PluginTabPage(new ContactGridBuilder(TordeMex.EntityType.Customer),
				"Contacts", "tpContacts"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			// A new PluginTab is created for each page, even when the manager name and tab control
			// match the previous one, and the shared condition is added to each tab separately.
			pluginTab = new PluginTab("CustomerManager", true, Customer.TabCustomer);
			// The fourth argument refers to another page by its title, here the Contacts page
			// added just above; later customer pages chain the same way (Quotes to Vehicles, Work
			// Orders to Quotes, Invoices to Work Orders).
			pluginTab.TabItems.Add(new PluginTabPage(typeof (VehicleCustomerGrid),
				"Vehicles", "tpVehicle", "Contacts"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			//Vehicle Manager tabs
			pluginTab = new PluginTab("VehicleManager", true, Vehicle.TabVehicle);
			pluginTab.TabItems.Add(new PluginTabPage(typeof (NoteGrid), "Notes", "tpNotes"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			//Supplier Manager tabs
			pluginTab = new PluginTab("SupplierManager", true, Supplier.TabSupplier);
			pluginTab.TabItems.Add(new PluginTabPage(new ContactGridBuilder(TordeMex.EntityType.Supplier),
				"Contacts", "tpContacts"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("SupplierManager", true, Supplier.TabSupplier);
			// The memo info hides the date-entered and subject fields; this page uses the page
			// name tpNotes, as does the customer memo page further down.
			pluginTab.TabItems.Add(
				new PluginTabPage(new MemoControlBuilder(new MemoControlInfo {ShowDateEntered = false, ShowSubject = false}),
				                  "Memo", "tpNotes"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			//Role Manager tabs
			pluginTab = new PluginTab("RoleManager", true, "tabRole");
			pluginTab.TabItems.Add(new PluginTabPage(typeof (PrivilegeControl), "Permission", "tpPrivilege"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			//Employee Manager tabs
			pluginTab = new PluginTab("EmployeeManager", true, Employee.TabEmployee);
			pluginTab.TabItems.Add(new PluginTabPage(typeof(EmployeeLoginControl), "Login", "tpLogin"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			//Work Order Manager tabs
			pluginTab = new PluginTab("WorkOrderManager", true, WorkOrder.TabWorkOrder);
			// The work order form gets three separate tabs below, one each for invoices, purchase
			// orders and supplier invoices, all under the same shared condition.
			pluginTab.TabItems.Add(new PluginTabPage(typeof (WorkOrderInvoiceGrid),
				"Invoices", "tpInvoice"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("WorkOrderManager", true, WorkOrder.TabWorkOrder);
			pluginTab.TabItems.Add(new PluginTabPage(
				typeof(WorkOrderPurchaseOrderGrid),
				"Purchase Orders", "tpPurchaseOrder"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("WorkOrderManager", true, WorkOrder.TabWorkOrder);
			pluginTab.TabItems.Add(new PluginTabPage(
				typeof(WorkOrderSupplierInvoiceGrid),
				"Supplier Invoices", "tpSupplierInvoice"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			// The customer Quotes, Work Orders and Invoices pages are added here, after the work
			// order tabs and before the customer memo page.
			BuildCustomerQuoteTab(condition);
			BuildCustomerWorkOrderTab(condition);
			BuildCustomerInvoiceTab(condition);

			// The customer memo page refers to Vehicles, the same title the Quotes page refers to.
			pluginTab = new PluginTab("CustomerManager", true, Customer.TabCustomer);
			pluginTab.TabItems.Add(
						new PluginTabPage(new MemoControlBuilder(new MemoControlInfo { ShowDateEntered = false, ShowSubject = false }),
						"Memo", "tpNotes", "Vehicles"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			// History and photo tabs are added last; the history helper adds the same grid type to
			// ten manager forms.
			BuildVehicleHistoryTab(condition);
			BuildHistoryTab(condition);
			BuildPhotoTab(condition);
		}


		private void GeneralRibbon()
		{
			// This ribbon does not depend on the license check.
			CreateImportExportDataRibbon();
		}

		private void ProfessionalRibbon()
		{
			// When the check fails, error receives the service message but is not used further
			// here; the only effect is that the two buttons are left out.
			string error = "";
			if (ValidLicense(ref error))
			{
				CreateBookingDairyRibbon();
				CreateGSTReturnRibbon();
			}
		}


		private void CreateImportExportDataRibbon()
		{
			// The bar targets frmMain with the title Data, and RibbonTabName set below names the
			// ribbon tab Tools.
			var bar = new PluginRibbonBar("frmMain", true, "Data");
			var importExportDataBtn = new PluginRibbonButtonItem("rbtnDataImportExport", "Import/Export",
													 Resources.Arrows_Sync_icon,
													 OnImportExportClick);

			bar.RibbonTabName = "Tools";
			bar.RibbonElements.Add(importExportDataBtn);
			RibbonBars.Add(bar);
		}

		private void CreateBookingDairyRibbon()
		{
			var bar = new PluginRibbonBar("frmMain", true, "Customer");
			var bookingDairyBtn = new PluginRibbonButtonItem("rbtnBookingDairy", "Bookings",
			                                                 Bitmap.FromHicon(Resources.Manage_WorkOrder_32.Handle),
			                                                 OnBookingClick);
			bar.RibbonTabName = "Sales";
			bar.RibbonElements.Add(bookingDairyBtn);
			RibbonBars.Add(bar);
		}

		private void CreateGSTReturnRibbon()
		{
			var cultureNZ = new CultureInfo("en-NZ");
			// Only culture names are compared, so the GST bar is added only when the current
			// culture is exactly en-NZ; under en-AU or en-GB, for example, no bar is added.
			if (CultureInfo.CurrentCulture.Name.Equals(cultureNZ.Name))
			{
				var bar = new PluginRibbonBar("frmMain", true, "Report");
				var gstReturn = new PluginRibbonButtonItem("rbtnGSTReturn", "GST Return", Bitmap.FromHicon(Resources.Manage_WorkOrder_32.Handle),
														 OnGST_NZ_ReturnClick);
				bar.RibbonTabName = "Reports";
				bar.RibbonElements.Add(gstReturn);
				RibbonBars.Add(bar);
			}
		}

		/// <summary>
		/// Builds up the sales tab
		/// </summary>
		/// <param name="condition">The condition</param>
		private void BuildCustomerQuoteTab(PluginConditionContext condition)
		{
			// The Quotes page refers to Vehicles, the title of the customer vehicle page added in
			// BuildTabs.
			var controlType = typeof(CustomerQuoteControl);
			var pluginTab = new PluginTab("CustomerManager", true, Customer.TabCustomer);
			pluginTab.TabItems.Add(new PluginTabPage(controlType,
				"Quotes", "tpCustomerQuote", "Vehicles"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);
		}

		/// <summary>
		/// Builds up the sales tab
		/// </summary>
		/// <param name="condition">The condition</param>
		private void BuildCustomerWorkOrderTab(PluginConditionContext condition)
		{
			var controlType = typeof(CustomerWorkorderControl);
			var pluginTab = new PluginTab("CustomerManager", true, Customer.TabCustomer);
			pluginTab.TabItems.Add(new PluginTabPage(controlType,
				"Work Orders", "tpCustomerWorkorder", "Quotes"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);
		}

		/// <summary>
		/// Builds up the sales tab
		/// </summary>
		/// <param name="condition">The condition</param>
		private void BuildCustomerInvoiceTab(PluginConditionContext condition)
		{
			var controlType = typeof(CustomerInvoiceControl);
			var pluginTab = new PluginTab("CustomerManager", true, Customer.TabCustomer);
			pluginTab.TabItems.Add(new PluginTabPage(controlType,
				"Invoices", "tpCustomerInvoice", "Work Orders"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);
		}

		/// <summary>
		/// Builds up the transaction tab
		/// </summary>
		/// <param name="condition">The condition</param>
		private void BuildCustomerTransactionTab(PluginConditionContext condition)
		{
			var controlType = typeof(TransactionControl);
			var pluginTab = new PluginTab("CustomerManager", true, Customer.TabCustomer);
			pluginTab.TabItems.Add(new PluginTabPage(controlType,
				"Transaction", "tpTransaction", "Finance Summary"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);
		}

		/// <summary>
		/// Builds up the service history tab
		/// </summary>
		/// <param name="condition">The condition</param>
		private void BuildVehicleHistoryTab(PluginConditionContext condition)
		{
			// The Service History page refers to Notes, the title of the vehicle notes page added
			// earlier in BuildTabs.
			var controlType = typeof(ServicheHistoryControl);
			var pluginTab = new PluginTab("VehicleManager", true, Vehicle.TabVehicle);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, "Service History", "tpServiceHistory", "Notes"));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);
		}

		/// <summary>
		/// Builds up the history tabs
		/// </summary>
		/// <param name="condition">The condition</param>
		private void BuildHistoryTab(PluginConditionContext condition)
		{
			// The same title, page name and control type are reused for all ten forms below; only
			// the manager name and tab control change.
			var title = "History";
			string tabName = "tpHistory";
			var controlType = typeof(HistoryGrid);
			var pluginTab = new PluginTab("CustomerManager", true, Customer.TabCustomer);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("VehicleManager", true, Vehicle.TabVehicle);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("ContactManager", true, Contact.TabContact);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("EmployeeManager", true, Employee.TabEmployee);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("SupplierManager", true, Supplier.TabSupplier);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("ProductManager", true, Product.TabProduct);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("CompanyManager", true, Company.TabCompany);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("QuoteManager", true, Quote.TabQuote);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("WorkOrderManager", true, WorkOrder.TabWorkOrder);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("InvoiceManager", true, Invoice.TabInvoice);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, tabName));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);
		}

		/// <summary>
		/// Builds up the photo tab
		/// </summary>
		/// <param name="condition">The condition</param>
		private void BuildPhotoTab(PluginConditionContext condition)
		{
			var title = "Photos";
			var controlType = typeof(PhotoGrid);
			var pluginTab = new PluginTab("QuoteManager", true, Quote.TabQuote);
			// Both the quote and work order forms get identical photo pages that refer to General
			// and pass 2 as the fifth argument.
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, "tpPhotos", "General", 2));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);

			pluginTab = new PluginTab("WorkOrderManager", true, WorkOrder.TabWorkOrder);
			pluginTab.TabItems.Add(new PluginTabPage(controlType, title, "tpPhotos", "General", 2));
			pluginTab.Conditions.Add(condition);
			Tabs.Add(pluginTab);
		}

		/// <summary>
		/// Handles when the import/export menu option get called
		/// </summary>
		/// <param name="pSender">The sender</param>
		/// <param name="pArgs">The argument</param>
		private void OnImportExportClick(object pSender, EventArgs pArgs)
		{
			// The manager is fetched by its interface and cast to IWindowManager so it can run a
			// SearchCommand; the explicit cast throws InvalidCastException if the returned object
			// does not implement IWindowManager.
			var importExportManager = (IWindowManager)ApplicationManager.Manager<IImportExportDataManager>();
			importExportManager.Execute(new SearchCommand());
		}

		/// <summary>
		/// Handles when the bookings menu option get called
		/// </summary>
		/// <param name="pSender">The sender</param>
		/// <param name="pArgs">The argument</param>
		private void OnBookingClick(object pSender, EventArgs pArgs)
		{
			// This follows the import/export handler's pattern, running a plain SearchCommand on
			// the booking manager.
			var bookingDairyManager = (IWindowManager)ApplicationManager.Manager<IBookingManager>();
			bookingDairyManager.Execute(new SearchCommand());
		}

		/// <summary>
		/// Handles when the GST return menu option get called
		/// </summary>
		/// <param name="pSender">The sender</param>
		/// <param name="pArgs">The argument</param>
		private void OnGST_NZ_ReturnClick(object pSender, EventArgs pArgs)
		{
			var gstReturn = (IWindowManager)ApplicationManager.Manager<IGSTReturnManager>();
			// GSTCommandInfo carries the culture name en-NZ, which matches the culture
			// CreateGSTReturnRibbon checks before adding this button.
			gstReturn.Execute(new SearchCommand(pCommandInfo : new GSTCommandInfo{CultureName = new CultureInfo("en-NZ").Name}));
		}

		/// <summary>
		/// Asks the company service for desktop licenses and validates only the first one returned.
		/// For example, a successful response with two licenses validates only the first; a failed
		/// or empty find response, or a failed validation, copies that response's Message into
		/// error and returns false.
		/// </summary>
		public override bool ValidLicense(ref string error)
		{
			ICompanyService companyService = Agent.CompanyService;
			var response = companyService.FindLicense(new FindLicenseRequest { LicenseTypes = new[] { (int)LicenseType.Desktop } });
			// Because && short-circuits, Licenses is only checked when the find request succeeded.
			if(response.Success && response.Licenses.Any())
			{
				// Any() has just returned true, so this takes the first element of the list.
				var licence = response.Licenses.FirstOrDefault();
				var validLicenseResponse = Agent.CompanyService.ValidateLicense(new ValidateLicenseRequest {License = licence});
				if(validLicenseResponse.Success)
					return true;
				error = validLicenseResponse.Message;
				return false;
			}
			error = response.Message;
			return false;
		}

		/// <summary>
		/// Registers the managers
		/// </summary>
		private void RegisterManagers()
		{
			// AddRange must come before Load so the configurations from ManagersConfig are part of
			// the load.
			ApplicationManager.ManagerLoader.AddRange(new ManagersConfig().GetManagerConfigurations());
			ApplicationManager.ManagerLoader.Load();
		}

		#endregion

		/// <summary>
		/// Finalizes the plug-in
		/// </summary>
		public override void PluginFinalize()
		{
			// Nothing beyond the base class behavior runs here, and nothing added during
			// initialization is removed.
			base.PluginFinalize();
		}
	}
}
