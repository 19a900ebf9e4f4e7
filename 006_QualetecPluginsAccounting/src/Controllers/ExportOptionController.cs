/*
 * Fills an ExportOptionCombo with the export kinds that the configured accounting plugin supports.
 * The constructor runs three steps in a fixed order, and each step reads the field the previous
 * one set. First the preference values are loaded into a dictionary, then the named plugin is
 * resolved from the application's Accounting plugin group, and finally the combo is bound to one
 * item per supported export. If any step finds nothing, the later fields stay null and the combo
 * is left without a data source.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Windows.Forms;
using Qualetec.Windows.Desktop.Controls;
using System.Collections.Generic;
using Qualetec.Windows.Plugins;
using Qualetec.Windows;
using System.Linq;

namespace Qualetec.Plugins.Accounting.Controllers
{
    public class ExportOptionController
    {
        Qualetec.Plugins.Accounting.Controls.ExportOptionCombo combo;
        Dictionary<string, PreferenceValue> _preferenceValues;
        PluginGroup _plugin;
        IPluginAccounting _pluginAccounting;

        public ExportOptionController(Qualetec.Plugins.Accounting.Controls.ExportOptionCombo combo)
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
            var findPreferenceResponse = Agent.PreferenceService.FindPreference(new DorlaBex.Service.Common.Request.FindPreferenceRequest
            {
                PreferenceType = 9
            });
            if (findPreferenceResponse.Success)
            {
                var findPreferenceValueResponse = Agent.PreferenceService.FindPreferenceValue(new DorlaBex.Service.Common.Request.FindPreferenceValueRequest
                {
                    PreferenceId = findPreferenceResponse.Preferences.FirstOrDefault().Id,
                    PreferenceType = 9
                });
                if (findPreferenceValueResponse.Success)
                {
                    // Keyed by description, so two values with the same description make
                    // ToDictionary throw.
                    _preferenceValues = findPreferenceValueResponse.PreferenceValues.ToDictionary(pv => pv.PreferenceDescription);
                }
            }
        }

        private void InitializePlugin()
        {
            if (_preferenceValues != null &&
                _preferenceValues.Any())
            {
                // Once any values are loaded, both the AccountingPackage and AccountingValues
                // entries must exist, or the indexer throws KeyNotFoundException. The package
                // value names the plugin to use.
                var preferenceValue = _preferenceValues["AccountingPackage"];
                if (preferenceValue.Value != null &&
                    !string.IsNullOrWhiteSpace(preferenceValue.Value.ToString()))
                {
                    PreferenceValue pluginPreference = _preferenceValues["AccountingValues"];
                    _plugin = ApplicationManager.Plugins["Accounting"] as PluginGroup;
                    if (_plugin != null)
                    {
                        // A plugin of that name that does not implement IPluginAccounting leaves
                        // _pluginAccounting null, so the combo stays empty.
                        _pluginAccounting = _plugin.Item(preferenceValue.Value.ToString()) as IPluginAccounting;
                    }
                }
            }
        }

        private void InitializeCombos()
        {
            if (_pluginAccounting != null)
            {
                combo.DisplayMember = "Description";
                combo.ValueMember = "Key";
                // Keys are fixed per export kind (1 Client, 2 Invoice, 3 Supplier, 4 Supplier
                // Invoice), and only supported kinds are added, in that order. A plugin supporting
                // only client and supplier export yields keys 1 and 3.
                List<ComboItem<int>> comboItems = new List<ComboItem<int>>();
                if (_pluginAccounting.SupportsClientExport)
                {
                    comboItems.Add(new ComboItem<int>(1, "Client"));
                }
                if (_pluginAccounting.SupportsInvoiceExport)
                {
                    comboItems.Add(new ComboItem<int>(2, "Invoice"));
                }
                if (_pluginAccounting.SupportsSupplierExport)
                {
                    comboItems.Add(new ComboItem<int>(3, "Supplier"));
                }
                if (_pluginAccounting.SupportsSupplierInvoiceExport)
                {
                    comboItems.Add(new ComboItem<int>(4, "Supplier Invoice"));
                }
                combo.DataSource = comboItems;
            }
        }
    }
}
