/*
 * Fills an ImportOptionCombo with the options that the configured accounting plugin offers. On
 * construction it reads the accounting preference values from the preference service into a
 * dictionary. It then uses the AccountingPackage value to find that plugin in the application's
 * Accounting plugin group. Last, it adds Client and Supplier items according to the plugin's
 * export support flags. Each step depends on the one before: without loaded values no plugin is
 * looked up, and without a plugin the combo is left untouched.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Accounting.Controls;
using Qualetec.Windows;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Desktop.Controls;
using System.Linq;
using System.Collections.Generic;
using Qualetec.Plugins.Accounting.Forms;

namespace Qualetec.Plugins.Accounting.Controllers
{
    public class ImportOptionController
    {
        private ImportOptionCombo combo;
        /// <summary>
        /// Keyed by PreferenceDescription; ToDictionary throws if two values share a description.
        /// </summary>
        private Dictionary<string, PreferenceValue> _preferenceValues;
        private PluginGroup _plugin;
		private IPluginAccounting _pluginAccounting;

        public ImportOptionController(ImportOptionCombo combo)
        {
            this.combo = combo;
            InitializeControl();
        }

        private void InitializeControl()
        {
            InitialzeAccountingData();
            InitializePlugin();
            InitializeCombos();
        }

        private void InitialzeAccountingData()
        {
            FindPreferenceResponse preferenceResponse = Agent.PreferenceService.FindPreference(
                new FindPreferenceRequest()
                {
                    PreferenceType = (int) ArgsType.Accounting
                });

            if (preferenceResponse.Success)
            {
                FindPreferenceValueResponse findPreferenceValueResponse = Agent.PreferenceService.FindPreferenceValue(
                    new FindPreferenceValueRequest()
                    {
                        PreferenceId = preferenceResponse.Preferences.FirstOrDefault().Id,
                        PreferenceType = (int) ArgsType.Accounting
                    });

                // If either call fails, the dictionary stays null and the later steps do nothing.
                if (findPreferenceValueResponse.Success)
                    _preferenceValues = findPreferenceValueResponse.PreferenceValues.ToDictionary(pv => pv.PreferenceDescription);
            }
        }

        private void InitializePlugin()
        {
            if (_preferenceValues != null && _preferenceValues.Any())
            {
                // The indexer throws if no value has this description.
                PreferenceValue accountingPackage = _preferenceValues["AccountingPackage"];

                //get the plugins to be associted to the  accoutning package
                if (accountingPackage.Value != null && !string.IsNullOrWhiteSpace(accountingPackage.Value.ToString()))
                {
                    var _ = _preferenceValues["AccountingValues"];

                    // The group is found by the fixed name Accounting, and the package value names
                    // the item within it. If the group is not a PluginGroup, or the item is not an
                    // IPluginAccounting, _pluginAccounting stays null.
                    _plugin = ApplicationManager.Plugins["Accounting"] as PluginGroup;

                    if (_plugin != null)
                        _pluginAccounting = _plugin.Item(accountingPackage.Value.ToString()) as IPluginAccounting;
                }
            }
        }

        private void InitializeCombos()
        {
            if (_pluginAccounting != null)
            {
                // The combo shows each item's Description and returns its Key, the ImportOption
                // number, as the value.
                combo.DisplayMember = "Description";
                combo.ValueMember = "Key";

                List<ComboItem<int>> comboItems = new List<ComboItem<int>>();

                // Client comes first when both flags are set; when neither is set, the combo gets
                // an empty list.
                if (_pluginAccounting.SupportsClientExport)
                    comboItems.Add(new ComboItem<int>((int) AccountingEnum.ImportOption.Client, "Client"));

                if (_pluginAccounting.SupportsSupplierExport)
                    comboItems.Add(new ComboItem<int>((int)AccountingEnum.ImportOption.Supplier, "Supplier"));

                combo.DataSource = comboItems;
            }
        }
    }
}
