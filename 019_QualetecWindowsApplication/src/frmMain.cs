/*
 * Main MDI window of the desktop client. It hands its menu, tool and status strips and its ribbon
 * to the rest of the client, fills the ribbon with one large button per built-in screen, runs the
 * automatic updater, and asks before exit, then logs the session out. Each ribbon button holds a
 * lambda that looks up the window manager for its screen through ApplicationManager when clicked
 * and executes a command on it. SetupModules must run before the IPluginProvider methods, because
 * they use the PluginInitialization it creates. The ApplicationSession.SkipCloseCheck flag links
 * the updater to the closing logic.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CodeFluent.Runtime.Design;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Interfaces;
using wyDay.Controls;

namespace Qualetec.Windows.Application
{
    /// <summary>
    /// The main window: an MDI container whose ribbon holds the built-in screens and what the plug-ins add.
    /// </summary>
    public partial class frmMain : Form, IMainShell, IPluginProvider
    {
        /// <summary>
        /// Created in SetupModules. ProviderInitialise and ProviderFinalise call through it, so
        /// SetupModules has to run before either of them.
        /// </summary>
        private PluginInitialization _pluginInitialization;
        /// <summary>
        /// Set by InitializeAutomaticUpdater. The ReadyToBeInstalled handler calls InstallNow on
        /// this same instance.
        /// </summary>
        private AutomaticUpdaterBackend _automaticUpdater;

        /// <summary>
        /// Raised from OnShown after the form first appears.
        /// </summary>
        public event EventHandler OnLoaded;

        public frmMain()
        {
            InitializeComponent();
        }

        #region IMainShell Members

        public MenuStrip MenuStrip
        {
            get { return menuStrip1; }
        }

        public ToolStrip ToolStrip
        {
            get { return toolStrip1; }
        }

        public StatusStrip StatusStrip
        {
            get { return statusStrip1; }
        }

        #endregion

        /// <summary>
        /// The ribbon is exposed as well, outside the IMainShell members.
        /// </summary>
        public RibbonControl RibbonBar
        {
            get { return ribbonBar; }
        }

        /// <summary>
        /// Registers the ribbon for the plug-ins and builds the built-in ribbon tabs.
        /// </summary>
        public void SetupModules()
        {
            _pluginInitialization = new PluginInitialization(this, this);
            _pluginInitialization.SetupPlugin();

            // Tabs, panels and buttons appear in the order of these calls. The two "Statements"
            // buttons sit in different tabs and call different managers.
            AddSearchButton<ICustomerManager>("Sales", "Customer", "Customers");
            AddSearchButton<IVehicleManager>("Sales", "Customer", "Vehicles");
            AddSearchButton<IQuoteManager>("Sales", "Sales", "Quotes");
            AddSearchButton<IWorkOrderManager>("Sales", "Sales", "Work Orders");
            // This is not a search screen. It runs the nested WorkOrderStatusCommand, which asks
            // IWorkOrderManager for its status presenter.
            AddButton("Sales", "Sales", "Work Order Status", () => ApplicationManager.Manager<IWorkOrderManager>().Execute(new WorkOrderStatusCommand()));
            AddSearchButton<IInvoiceManager>("Sales", "Sales", "Invoices");
            AddSearchButton<IReceivePaymentManager>("Sales", "Sales", "Receive Payments");
            AddSearchButton<IInvoiceStatementManager>("Sales", "Sales", "Statements");

            AddSearchButton<ISupplierManager>("Purchase", "Supplier", "Suppliers");
            AddSearchButton<IProductManager>("Purchase", "Supplier", "Products");
            AddSearchButton<IPurchaseOrderManager>("Purchase", "Purchase", "Purchase Orders");
            AddSearchButton<ISupplierInvoiceManager>("Purchase", "Purchase", "Supplier Invoices");
            AddSearchButton<IPaySupplierInvoiceManager>("Purchase", "Purchase", "Pay Suppliers");
            AddSearchButton<ISupplierInvoiceStatementManager>("Purchase", "Purchase", "Statements");

            // ApplicationSession.Company is read on each click, not at setup, so the button always
            // edits the company of the current session.
            AddButton("Tools", "Setup", "Company", () => ApplicationManager.Manager<ICompanyManager>().Execute(
                new EditCommand(new CompanyCommandInfo { UniqueId = ApplicationSession.Company.Id })));
            AddButton("Tools", "Setup", "Preferences", () => ApplicationManager.Manager<IPreferenceManager>().Execute(
                new EditCommand(new CommandInfo())));
            AddSearchButton<IEmployeeManager>("Tools", "Setup", "Employees");
            AddSearchButton<IUserManager>("Tools", "Setup", "Users");
            AddSearchButton<IRoleManager>("Tools", "Setup", "Roles");
            AddSearchButton<IPaymentTermManager>("Tools", "Lists", "Payment Terms");
            AddSearchButton<ICategoryManager>("Tools", "Lists", "Categories");
            AddSearchButton<IInsuranceCompanyManager>("Tools", "Lists", "Insurance Companies");
            AddSearchButton<ICustomListManager>("Tools", "Lists", "Custom Lists");
            AddSearchButton<ITemplateManager>("Tools", "Templates", "Templates");
            AddSearchButton<IEmailTemplateManager>("Tools", "Templates", "Email Templates");
            AddSearchButton<ISMSTemplateManager>("Tools", "Templates", "SMS Templates");
            AddSearchButton<ISmsManager>("Tools", "Templates", "Sent SMS");

            AddSearchButton<IReportTemplateManager>("Reports", "Report", "Report Templates");
        }

        /// <summary>
        /// Checks for an update when the last check is at least the given number of days old.
        /// </summary>
        public void InitializeAutomaticUpdater(int days)
        {
            // The handler is attached and AppLoaded is reported before the date check decides
            // whether to force a check.
            _automaticUpdater = new AutomaticUpdaterBackend { UpdateType = UpdateType.Automatic };
            _automaticUpdater.ReadyToBeInstalled += automaticUpdater_ReadyToBeInstalled;
            _automaticUpdater.Initialize();
            _automaticUpdater.AppLoaded();

            // If the updater is closing to install, no new check starts. Example: with days = 7, a
            // last check 6.5 days ago gives 6.5 < 7, so nothing happens; at 7 days or more a check
            // is forced. The date is stamped when the check is forced, not when it finishes.
            if (!_automaticUpdater.ClosingForInstall && (DateTime.Now - ApplicationSession.LastUpdateCheckDate).TotalDays >= days)
            {
                _automaticUpdater.ForceCheckForUpdate();
                ApplicationSession.LastUpdateCheckDate = DateTime.Now;
            }
        }

        private void automaticUpdater_ReadyToBeInstalled(object sender, EventArgs e)
        {
            if (ApplicationManager.MessageShowYesNo("An update has been downloaded. Would you like to install it now?", "Qualetec Workshop") == DialogResult.Yes)
            {
                // This flag makes OnFormClosing skip both the exit question and the logout while
                // the installer closes the application.
                ApplicationSession.SkipCloseCheck = true;
                _automaticUpdater.InstallNow();
            }
        }

        #region IPluginProvider Members

        /// <summary>
        /// Runs all three helper steps in sequence. ProviderFinalise runs only the last one.
        /// </summary>
        public void ProviderInitialise(Plugin plugin)
        {
            _pluginInitialization.HelperInitialise(plugin);
            _pluginInitialization.HelperFill(plugin);
            _pluginInitialization.HelperFinalise(plugin);
        }

        public void ProviderFinalise(Plugin plugin)
        {
            _pluginInitialization.HelperFinalise(plugin);
        }

        #endregion

        protected override void OnShown(EventArgs e)
        {
            // Subscribers to OnLoaded run only after the base Shown handling, once the form is on
            // screen.
            base.OnShown(e);
            if (OnLoaded != null)
            {
                OnLoaded(this, EventArgs.Empty);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // FormClosing handlers run first. If one of them cancelled, or an update install is
            // closing the app, no question is asked and no logout is sent.
            base.OnFormClosing(e);
            if (e.Cancel || ApplicationSession.SkipCloseCheck)
            {
                return;
            }

            // Any answer other than Yes keeps the window open.
            if (ApplicationManager.MessageShowYesNo("Are you sure you want to exit Qualetec Workshop?", "Exit") != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            // The logout goes out only after the user has confirmed the exit.
            Agent.SecurityService.Logout(new LogoutRequest() { SessionId = Agent.SessionId });
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Close goes through OnFormClosing, so File > Exit gets the same confirmation and
            // logout as closing the window.
            this.Close();
        }

        private class WorkOrderStatusCommand : GeneralCommand
        {
            public override void CreatePresenter()
            {
                // The cast holds only when the command is run through IWorkOrderManager, as the
                // Work Order Status button does.
                Presenter = ((IWorkOrderManager)Manager).CreateSearchWorkOrderStatusPresenter(this, CommandInfo);
            }
        }

        private void AddSearchButton<T>(string tabName, string groupName, string text) where T : IWindowManager
        {
            // T is resolved when the button is clicked, and each click creates a new
            // SearchCommand.
            AddButton(tabName, groupName, text, () => ApplicationManager.Manager<T>().Execute(new SearchCommand()));
        }

        private void AddButton(string tabName, string groupName, string text, Action open)
        {
            // Tabs and panels are matched by exact title, whatever added them, so a button joins
            // an existing tab or panel of that name rather than creating a second one. Buttons are
            // not matched, so the same text can be added twice.
            RibbonTab tab = ribbonBar.Tabs.FirstOrDefault(t => t.Title == tabName);
            if (tab == null)
            {
                tab = new RibbonTab(tabName);
                ribbonBar.Tabs.Add(tab);
            }

            RibbonPanel panel = tab.Panels.FirstOrDefault(p => p.Title == groupName);
            if (panel == null)
            {
                panel = new RibbonPanel { Title = groupName };
                tab.Panels.Add(panel);
            }

            var button = new RibbonButton(text) { Mode = RibbonItemMode.Large };
            // The captured open action runs on each mouse click.
            button.MouseClick += (sender, e) => open();
            panel.Items.Add(button);
        }
    }
}
