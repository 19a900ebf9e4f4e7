/*
 * Opens the help page for a screen, chosen by a HelpFileIndex value. ShowHelp reads the static
 * OnlineHelp flag. When it is set, the topic is joined to the online base address. Otherwise the
 * topic is joined to the Help folder under the application's startup directory, with a warning if
 * that folder is missing. GetTopic maps each index to an HTML file name and falls back to
 * index.html. The resulting path or address goes to Process.Start, which opens it with the
 * system's default handler.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Qualetec.Windows.Common.Help
{
	/// <summary>
	/// Provides the interface to call the help file
	/// </summary>
	public class HelpFile
	{
		/// <summary>
		/// Folder of the local help files
		/// </summary>
		private static string HelpFilePath = "Help";

		/// <summary>
		/// URL to the online help
		/// </summary>
		private static string OnlineHelpPath = "http://www.vendor.example/auto/help/";

		/// <summary>
		/// Gets or sets a value indicating whether [online help].
		/// </summary>
		/// <value>
		/// <c>true</c> if [online help]; otherwise, <c>false</c>.
		/// </value>
		public static bool OnlineHelp { get; set; }

		/// <summary>
		/// Help file index enum
		/// </summary>
		public enum HelpFileIndex
		{
			/// <summary>
			/// Index, ManageRole, EditSupplierPayment, Undefined and PreferencesAccountingLink have
			/// no case in GetTopic, so they open index.html.
			/// </summary>
			Index,
			ManageCustomer,
			CreateCustomer,
			EditCustomer,
			ManageVehicle,
			CreateVehicle,
			EditVehicle,
			ManageQuote,
			CreateQuote,
			EditQuote,
			ManageWorkorder,
			CreateWorkorder,
			EditWorkorder,
			ManageInvoice,
			CreateInvoice,
			EditInvoice,
			ManagePayment,
			ReceivePayment,
			EditReceivedPayment,
			ManageSupplier,
			CreateSupplier,
			EditSupplier,
			ManageProduct,
			CreateProduct,
			EditProduct,
			ManageCategory,
			CreateCategory,
			EditCategory,
			ManageOrder,
			CreateOrder,
			EditOrder,
			ManageSupplierBill,
			CreateSupplierBill,
			EditSupplierBill,
			ManageSupplierPayment,
			CreateSupplierPayment,
			EditSupplierPayment,
			ManageEmployee,
			CreateEmployee,
			EditEmployee,
			CreateEmployeeLogin,
			EditCompany,
			ManageRole,
			CreateRole,
			EditCountrySetting,
			EditEmailSetting,
			EditSMSSetting,
			EditCustomerSetting,
			EditVehicleMaintenanceSetting,
			ManageReportTemplate,
			CreateReportTemplate,
			EditReportTemplate,
			Undefined,
			PreferencesAccountingLink
		}

		/// <summary>
		/// Shows the help.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <param name="index">The index.</param>
		public static void ShowHelp(ref Control control, HelpFileIndex index)
		{
			// Online help skips the folder check; only local help needs the Help directory to
			// exist.
			if (OnlineHelp)
			{
				ShowOnlineHelp(index);
			}
			else
			{
				ShowLocalHelp(control, index);
			}
		}

		/// <summary>
		/// Shows the online help.
		/// </summary>
		/// <param name="index">The index.</param>
		private static void ShowOnlineHelp(HelpFileIndex index)
		{
			// The base address ends in '/', which Path.Combine treats as a separator, so the topic
			// is appended with nothing added between them.
			string helpFilePath = OnlineHelpPath;
			string topic = GetTopic(index);

			// GetTopic returns a non-blank name for every value, so a page is opened whenever this
			// method is reached.
			if (!string.IsNullOrWhiteSpace(topic))
			{
				Process.Start(Path.Combine(helpFilePath, topic));
			}
		}

		private static void ShowLocalHelp(Control control, HelpFileIndex index)
		{
			// An empty string means the Help folder was missing and the user has already been
			// warned, so nothing is opened.
			var helpFilePath = GetHelpFilePath();

			if (!string.IsNullOrWhiteSpace(helpFilePath))
			{
				var topic = GetTopic(index);

				if (!string.IsNullOrWhiteSpace(topic))
				{
					Process.Start(Path.Combine(helpFilePath, topic));
				}
			}
		}

		private static string GetHelpFilePath()
		{
			// Built from the startup directory, e.g. <startup>\Help, so it does not depend on the
			// current working directory.
			var filePath = Path.Combine(Application.StartupPath, HelpFilePath);

			if (!Directory.Exists(filePath))
			{
				// The warning is shown on every help request while the folder is missing, and the
				// empty result tells ShowLocalHelp to stop.
				ApplicationManager.MessageShowWarning("Qualetec auto help file is missing", "Help file");
				return "";
			}

			return filePath;
		}

		/// <summary>
		/// Every branch assigns a non-blank file name, and any value without its own case falls to
		/// index.html.
		/// </summary>
		private static string GetTopic(HelpFileIndex index)
		{
			// Every branch below overwrites this starting value.
			string topic = "";

			switch (index)
			{
				case HelpFileIndex.ManageCustomer:
					topic = "MC.html";
					break;

				case HelpFileIndex.CreateCustomer:
					topic = "CC1.html";
					break;

				case HelpFileIndex.EditCustomer:
					topic = "EC1.html";
					break;

				case HelpFileIndex.ManageVehicle:
					topic = "MV.html";
					break;

				case HelpFileIndex.CreateVehicle:
					topic = "CV2.html";
					break;

				case HelpFileIndex.EditVehicle:
					topic = "EV2.html";
					break;

				case HelpFileIndex.ManageQuote:
					topic = "MQ.html";
					break;

				case HelpFileIndex.CreateQuote:
					topic = "CQ3.html";
					break;

				case HelpFileIndex.EditQuote:
					topic = "EQ3.html";
					break;

				case HelpFileIndex.ManageWorkorder:
					topic = "MW.html";
					break;

				case HelpFileIndex.CreateWorkorder:
					topic = "CW4.html";
					break;

				case HelpFileIndex.EditWorkorder:
					topic = "EW4.html";
					break;

				case HelpFileIndex.ManageInvoice:
					topic = "MI.html";
					break;

				case HelpFileIndex.CreateInvoice:
					topic = "CI5.html";
					break;

				case HelpFileIndex.EditInvoice:
					topic = "EI5.html";
					break;

				case HelpFileIndex.ManagePayment:
					topic = "MP.html";
					break;

				// ReceivePayment opens the CP6 page, which is separate from the CP8 and CP11 pages
				// used by CreateProduct and CreateSupplierPayment.
				case HelpFileIndex.ReceivePayment:
					topic = "CP6.html";
					break;

				case HelpFileIndex.EditReceivedPayment:
					topic = "EP6.html";
					break;

				case HelpFileIndex.ManageSupplier:
					topic = "MS.html";
					break;

				case HelpFileIndex.CreateSupplier:
					topic = "CS7.html";
					break;

				case HelpFileIndex.EditSupplier:
					topic = "ES7.html";
					break;

				case HelpFileIndex.ManageProduct:
					topic = "MPS.html";
					break;

				case HelpFileIndex.CreateProduct:
					topic = "CP8.html";
					break;

				case HelpFileIndex.EditProduct:
					topic = "EP8.html";
					break;

				case HelpFileIndex.ManageCategory:
					topic = "MCG.html";
					break;

				case HelpFileIndex.CreateCategory:
					topic = "CC25.html";
					break;

				case HelpFileIndex.EditCategory:
					topic = "EC25.html";
					break;

				case HelpFileIndex.ManageOrder:
					topic = "MO.html";
					break;

				case HelpFileIndex.CreateOrder:
					topic = "CO9.html";
					break;

				case HelpFileIndex.EditOrder:
					topic = "EO9.html";
					break;

				case HelpFileIndex.ManageSupplierBill:
					topic = "MB.html";
					break;

				case HelpFileIndex.CreateSupplierBill:
					topic = "CB10.html";
					break;

				case HelpFileIndex.EditSupplierBill:
					topic = "EB10.html";
					break;

				case HelpFileIndex.ManageSupplierPayment:
					topic = "MSP.html";
					break;

				case HelpFileIndex.CreateSupplierPayment:
					topic = "CP11.html";
					break;

				case HelpFileIndex.ManageEmployee:
					topic = "ME.html";
					break;

				case HelpFileIndex.CreateEmployee:
					topic = "CE12.html";
					break;

				// Creating an employee login has its own page, separate from CreateEmployee's
				// page.
				case HelpFileIndex.CreateEmployeeLogin:
					topic = "CE13.html";
					break;

				case HelpFileIndex.EditEmployee:
					topic = "EE12.html";
					break;

				case HelpFileIndex.EditCompany:
					topic = "EI14.html";
					break;

				case HelpFileIndex.CreateRole:
					topic = "CR26.html";
					break;

				case HelpFileIndex.EditEmailSetting:
					topic = "EE15.html";
					break;

				case HelpFileIndex.EditCountrySetting:
					topic = "EC16.html";
					break;

				case HelpFileIndex.EditSMSSetting:
					topic = "ES17.html";
					break;

				case HelpFileIndex.EditCustomerSetting:
					topic = "EP18.html";
					break;

				case HelpFileIndex.EditVehicleMaintenanceSetting:
					topic = "EV19.html";
					break;

				case HelpFileIndex.ManageReportTemplate:
					topic = "MRT.html";
					break;

				case HelpFileIndex.CreateReportTemplate:
					topic = "CRT27.html";
					break;

				case HelpFileIndex.EditReportTemplate:
					topic = "ERT27.html";
					break;

				// Catches Index, Undefined and every other value without its own case.
				default:
					topic = "index.html";
					break;
			}

			return topic;
		}
	}
}
