/*
 * Registers the supplier plugin group with the host. It adds two Purchase ribbon buttons, a Price
 * Books tab page on the line item screen in add mode, the add-line-item presenter extension and
 * the supplier managers. PluginInitialize runs these steps and registers the managers last. The
 * ribbon handlers resolve their managers through ApplicationManager when clicked. The group name
 * SupplierPlugin passed to the base is the key the static lookups use to find this group and its
 * supplier format plugins.
 */
using Qualetec.Windows;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Common.Plugins.Conditions;
using Qualetec.Windows.Common.PluginControl;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Interfaces;
using System;
using Qualetec.Plugins.Supplier.Managers;
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Plugins.Supplier.Presenters;

namespace Qualetec.Plugins.Supplier
{
    public class SupplierPluginLoader : PluginGroup
    {
        public SupplierPluginLoader()
            : base("SupplierPlugin")
        {
        }

        private const string supplierGroupPath = @"Plugins\Suppliers";
        public override void PluginInitialize()
        {
            RelativePath = supplierGroupPath;

            BuildRibbonBar();
            BuildTabs();

            BuildExtensions();
            RegisterManagers();
        }

        private void BuildRibbonBar()
        {
            const string frmMain = "frmMain";
            const string group = "Price Book";

            //Price book
            var ribbonBar = new PluginRibbonBar(frmMain, true, group);
            // Each button gets its own ribbon bar, and both bars share the Price Book group on the
            // Purchase tab.
            var btnProductPriceBook = new PluginRibbonButtonItem("rbtnProductPriceBook", "Products",
            Properties.Resources.Manage_Product_32.ToBitmap(), OnPriceBookClick);
            ribbonBar.RibbonTabName = "Purchase";
            ribbonBar.RibbonElements.Add(btnProductPriceBook);
            RibbonBars.Add(ribbonBar);

            //Import
            ribbonBar = new PluginRibbonBar(frmMain, true, group);
            var btnImport = new PluginRibbonButtonItem("rbtnSupplierProductImport", "Import",
            Properties.Resources.import_icon, OnImportClick);
            ribbonBar.RibbonTabName = "Purchase";
            ribbonBar.RibbonElements.Add(btnImport);
            RibbonBars.Add(ribbonBar);
        }

        private void BuildTabs()
        {
            //Create Line Item Tab
            var context = new PluginConditionContext(PluginConditionContext.ContextCheckType.AnyEntity, FormMode.Add);
            // The condition added below limits the Price Books page to the line item manager in
            // add mode, for any entity.
            var lineItemTab = new PluginTab("LineItemManager", true, LineItem.TabProducts);
            lineItemTab.TabItems.Add(new PluginTabPage(new Controls.LineItemPriceBookControlBuilder(), "Price Books", "tpPriceBooks", ""));
            lineItemTab.Conditions.Add(context);
            Tabs.Add(lineItemTab);
        }


        private void BuildExtensions()
        {
            // The name string picks which presenter gets AddLineItemPresenterExtension applied.
            Extensions.Add(new Windows.Presenter.ModePresenterExtensionCreator<AddLineItemPresenterExtension>("AddLineItemPresenter"));
        }

        private void OnPriceBookClick(object sender, EventArgs e)
        {
            // Relies on the managers that RegisterManagers loads during initialisation.
            ApplicationManager.Manager<IProductPriceBookManager>().Execute(new SearchCommand());
        }

        private void OnImportClick(object sender, EventArgs e)
        {
            ApplicationManager.Manager<IImportProductManager>().Execute(new ImportProductCommand());
        }

        /// <summary>
        /// Reads this same group back from the host's plugin registry; its child plugins are the
        /// available supplier formats.
        /// </summary>
        internal static Plugin[] GetSupplierFormats()
        {
            return (ApplicationManager.Plugins["SupplierPlugin"] as PluginGroup).Plugins;
        }

        internal static IPluginSupplier GetSupplierFormat(string selectedFormat)
        {
            // Returns null when the named plugin does not implement IPluginSupplier.
            return (ApplicationManager.Plugins["SupplierPlugin"] as PluginGroup)[selectedFormat] as IPluginSupplier;
        }

        private void RegisterManagers()
        {
            // Adds the import and price book manager configurations, then loads them.
            ApplicationManager.ManagerLoader.AddRange(new SupplierPluginManagerLoader().GetManagerConfigurations());
            ApplicationManager.ManagerLoader.Load();
        }


        /// <summary>
        /// This group does not track selection by name; these overrides do nothing.
        /// </summary>
        public override void AddSelectedPluginName(string name)
        {
        }

        public override void RemoveSelectedPluginName(string name)
        {
        }

        public override string SelectedPluginFieldName
        {
            set { }
        }

        private string[] _selectedPluginNames;

        public override string[] SelectedPluginNames
        {
            get { return _selectedPluginNames; }
            // The setter stores the result of the base class's FilterPluginNames, not the given
            // array.
            set { _selectedPluginNames = FilterPluginNames(value); }
        }
    }
}
