/*
 * Plugin group for marketing providers. On initialization it sets the plugin path, adds a Sync
 * button to the Tools ribbon tab and registers the sync manager. The license check asks the
 * company service for type-2 licenses and validates the first one found. Clicking Sync looks up
 * the default provider from stored preferences, then either runs the sync manager with a
 * SearchCommand or shows a warning. The static helpers resolve providers by name through the
 * application's "Marketing" plugin group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Plugins.Marketing.Managers;
using Qualetec.Plugins.Marketing.Properties;
using Qualetec.Windows;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Plugins.Marketing
{
    public class MarketingPluginLoader : PluginGroup, IPluginPreference
    {
        #region Define

        /// <summary>
        /// Assigned to RelativePath in PluginInitialize.
        /// </summary>
        private const string MarketingRelativePath = @"Plugins\Marketing";

        #endregion

        #region Variable

        private string[] _selectedPluginNames;

        #endregion

        #region Property

        /// <summary>
        /// Written only through the SelectedPluginFieldName setter; until then it keeps this
        /// default text.
        /// </summary>
        private string SelectedMarketing = "Selected Items - Marketing";

        #endregion

        #region Constructor

        public MarketingPluginLoader() : base("Marketing", true) {}

        #endregion

        #region Method

        /// <summary>
        /// Returns true only when the lookup succeeds, at least one license exists and validation
        /// succeeds. Otherwise error receives the message of the response that stopped the check,
        /// so an empty license list reports the lookup's message.
        /// </summary>
        public override bool ValidLicense(ref string error)
        {
            ICompanyService companyService = Agent.CompanyService;
            FindLicenseResponse response =
                companyService.FindLicense(new FindLicenseRequest {LicenseTypes = new[] {2}});
            if (response.Success && response.Licenses.Any())
            {
                var license = response.Licenses.FirstOrDefault();
                ValidateLicenseResponse validateLicenseResponse = Agent.CompanyService.ValidateLicense(new ValidateLicenseRequest { License = license });
                if (validateLicenseResponse.Success) return true;
                error = validateLicenseResponse.Message;
                return false;
            }
            error = response.Message;
            return false;
        }

        /// <summary>
        /// Selection is kept only through SelectedPluginNames; these overrides leave it unchanged.
        /// </summary>
        public override void AddSelectedPluginName(string name) { }

        public override void RemoveSelectedPluginName(string name) {}

        public override string SelectedPluginFieldName
        {
            set { SelectedMarketing = value; }
        }

        public override string[] SelectedPluginNames
        {
            get { return _selectedPluginNames; }
            // Incoming names go through the inherited FilterPluginNames before they are stored.
            set { _selectedPluginNames = FilterPluginNames(value); }
        }


        /// <summary>
        /// The button's handler resolves ISyncManager only when it is clicked, and RegisterManagers
        /// has loaded it by then.
        /// </summary>
        public override void PluginInitialize()
        {
            RelativePath = MarketingRelativePath;
            CreateMarketingTool();
            RegisterManagers();
        }

        internal static Plugin GetMarketingProvider(string providerName)
        {
            // The as cast means a missing or non-group "Marketing" entry surfaces as a
            // NullReferenceException on the indexer.
            return (ApplicationManager.Plugins["Marketing"] as PluginGroup)[providerName];
        }


        /// <summary>
        /// Reads Marketing-type preferences keyed by description. "MarketingPackage" names the
        /// provider and "MarketingValues" is passed to its SetDefaultValue. Returns null if the
        /// lookup fails or the named plugin is not an IPluginMarketing. Duplicate descriptions make
        /// ToDictionary throw, and a missing key throws KeyNotFoundException.
        /// </summary>
        internal static IPluginMarketing GetDefaultMarketing()
        {
            FindPreferenceValueResponse response =
                Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest
                                                            {PreferenceType = (int) ArgsType.Marketing});

            if (response.Success)
            {
                Dictionary<string, PreferenceValue> preferences =
                    response.PreferenceValues.ToDictionary(p => p.PreferenceDescription);
                var plugin =
                    GetMarketingProvider(preferences["MarketingPackage"].Value.ToString()) as IPluginMarketing;
                if (plugin != null)
                {
                    SetMarketingDefault(plugin, preferences["MarketingValues"].Value.ToString());
                }
                return plugin;
            }
            return null;
        }

        internal static Plugin[] GetProviders()
        {
            return (ApplicationManager.Plugins["Marketing"] as PluginGroup).Plugins;
        }

        private void CreateMarketingTool()
        {
            // The bar is attached to "frmMain" and placed on the Tools tab below.
            IPluginRibbonBar ribbonBar = new PluginRibbonBar("frmMain", true, "Marketing");

            IPluginRibbonButtonItem btnExport =
                new PluginRibbonButtonItem("rbtnMarketingExport",
                                                           "Sync",
                                                           Resources.Arrows_Sync_icon, OnExportClick);
          
            ribbonBar.RibbonTabName = "Tools";
            ribbonBar.RibbonElements.Add(btnExport);
            RibbonBars.Add(ribbonBar);
        }

        private void OnExportClick(object sender, EventArgs e)
        {
            // Preferences are read again on every click, so a changed default takes effect without
            // reloading the plugin.
            IPluginMarketing defaultMarketing = GetDefaultMarketing();
            if (defaultMarketing == null)
            {
                ApplicationManager.MessageShowWarning("Marketing package has not been setup", "Marketing package");
                return;
            }
            ApplicationManager.Manager<ISyncManager>().Execute(new SearchCommand());
        }

        private void RegisterManagers()
        {
            // The configurations are added first and then loaded, so Manager<ISyncManager> can
            // resolve the sync manager later.
            ApplicationManager.ManagerLoader.AddRange(new MarketingManagerLoader().GetManagerConfigurations());
            ApplicationManager.ManagerLoader.Load();
        }

        private static void SetMarketingDefault(IPluginMarketing plugin, string preferenceValue)
        {
            plugin.SetDefaultValue(preferenceValue);
        }

        /// <summary>
        /// Uses the same ArgsType.Marketing value that GetDefaultMarketing queries, linking the
        /// preference editor to the stored values.
        /// </summary>
        public int PreferenceType { get { return (int)ArgsType.Marketing; } }

        public Type PreferenceCreator { get { return typeof(Preference.MarketingPreferfenceCreator); } }

        #endregion
    }
}
