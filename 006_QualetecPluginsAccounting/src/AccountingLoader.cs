/*
 * Loads the accounting plug-in group and links it to the user's choice of package.
 * PluginInitialize sets the folder, adds a Tools ribbon bar with Export and Import buttons, and
 * then registers the export and import managers with ApplicationManager. The button handlers later
 * ask ApplicationManager for those same managers. GetDefaultAccounting reads the accounting
 * preferences and looks the named package up in this group by name. It then hands the package its
 * stored values before returning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Plugins.Accounting.Managers;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Plugins.Accounting
{
    /// <summary>
    /// The "Accounting" plug-in group: its accounting packages are the plug-ins under
    /// Plugins\Accounting; the one chosen in the accounting preference takes the exports and imports.
    /// </summary>
    public class AccountingLoader : PluginGroup, IPluginPreference
    {
        #region Define

        /// <summary>
        /// Folder of the package plug-ins, relative to the application; PluginInitialize assigns it
        /// to RelativePath.
        /// </summary>
        private const string AccountingRelativePath = @"Plugins\Accounting";

        #endregion

        #region Variable

        /// <summary>
        /// Holds the names after FilterPluginNames has processed them; the getter returns that
        /// processed array.
        /// </summary>
        private string[] _selectedPluginNames;

        #endregion

        #region Property

        /// <summary>
        /// Starts with a fixed label string and is overwritten through SelectedPluginFieldName; no
        /// code in this class reads it.
        /// </summary>
        private string SelectedAccounting = "Selected Items - Accounting";

        #endregion

        #region Constructor

        public AccountingLoader() : base("Accounting") {}

        #endregion

        #region Method

        /// <summary>
        /// Both methods do nothing: the active package comes from the AccountingPackage preference,
        /// not from these calls.
        /// </summary>
        public override void AddSelectedPluginName(string name) { }

        public override void RemoveSelectedPluginName(string name) {}

        public override string SelectedPluginFieldName
        {
            set { SelectedAccounting = value; }
        }

        public override string[] SelectedPluginNames
        {
            get { return _selectedPluginNames; }
            set { _selectedPluginNames = FilterPluginNames(value); }
        }

        public override void PluginInitialize()
        {
            RelativePath = AccountingRelativePath;
            CreateAccountingTool();
            RegisterManagers();
        }

        /// <summary>
        /// Looks up the group registered under "Accounting", the name this class passes to its
        /// base, and indexes it by the package name.
        /// </summary>
        internal static Plugin GetAccountingProvider(string providerName)
        {
            return (ApplicationManager.Plugins["Accounting"] as PluginGroup)[providerName];
        }

        /// <summary>
        /// The package named by the AccountingPackage preference, given its AccountingValues;
        /// throws when no package has been set up.
        /// </summary>
        public static IPluginAccounting GetDefaultAccounting()
        {
            // Queries preference type 9, ArgsType.Accounting, which is the same number
            // PreferenceType reports.
            FindPreferenceValueResponse response =
                Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest
                                                            {PreferenceType = (int) ArgsType.Accounting});
            // Unlike LoadPreference in the controller, which returns quietly, a failed query here
            // throws with the service's message.
            if (!response.Success) throw new InvalidOperationException(response.Message);

            // Keyed by description, so two values with the same PreferenceDescription make
            // ToDictionary throw ArgumentException.
            Dictionary<string, PreferenceValue> preferences =
                response.PreferenceValues.ToDictionary(p => p.PreferenceDescription);
            PreferenceValue package;
            // A missing AccountingPackage entry, a null value, or a value such as "  " all end in
            // the same not-set-up exception.
            if (!preferences.TryGetValue("AccountingPackage", out package) || package.Value == null ||
                string.IsNullOrWhiteSpace(package.Value.ToString()))
                throw new InvalidOperationException("Accounting package has not been setup");

            // The as cast gives null when the plug-in found does not implement IPluginAccounting,
            // and that case is reported as not installed.
            var plugin = GetAccountingProvider(package.Value.ToString()) as IPluginAccounting;
            if (plugin == null)
                throw new InvalidOperationException(string.Format("Accounting package {0} is not installed", package.Value));
            PreferenceValue values;
            // This runs on every call, so the returned package always carries the stored values.
            // When AccountingValues is missing or null, it gets null.
            plugin.SetDefaultValue(preferences.TryGetValue("AccountingValues", out values) && values.Value != null
                                       ? values.Value.ToString() : null);
            return plugin;
        }

        private void CreateAccountingTool()
        {
            // The bar targets frmMain, and the Tools tab set next decides where its two buttons
            // appear.
            IPluginRibbonBar ribbonBar = new PluginRibbonBar("frmMain", true, "Accounting");
            ribbonBar.RibbonTabName = "Tools";
            ribbonBar.RibbonElements.Add(new PluginRibbonButtonItem("rbtnAccountingExport", "Export", null, OnExportClick));
            ribbonBar.RibbonElements.Add(new PluginRibbonButtonItem("rbtnAccountingImport", "Import", null, OnImportClick));
            RibbonBars.Add(ribbonBar);
        }

        private void OnExportClick(object sender, EventArgs e)
        {
            // Each click sends a new SearchCommand to the export manager that RegisterManagers
            // registered; the import button works the same way.
            ApplicationManager.Manager<IAccountingExportManager>().Execute(new SearchCommand(pCommandInfo: new ExportCommandInfo()));
        }

        private void OnImportClick(object sender, EventArgs e)
        {
            ApplicationManager.Manager<IAccountingImportManager>().Execute(new SearchCommand(pCommandInfo: new ImportCommandInfo()));
        }

        private void RegisterManagers()
        {
            // The configurations have to be added before Load is called, or Load has nothing new
            // to load.
            ApplicationManager.ManagerLoader.AddRange(new AccountingManagerLoader().GetManagerConfigurations());
            ApplicationManager.ManagerLoader.Load();
        }

        public int PreferenceType { get { return (int)ArgsType.Accounting; } }

        /// <summary>
        /// The type named here, AccountingPreferenceCreator, is reported as this group's preference
        /// creator.
        /// </summary>
        public Type PreferenceCreator { get { return typeof(Preference.AccountingPreferenceCreator); } }

        #endregion
    }
}
