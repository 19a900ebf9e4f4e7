/*
 * Groups the accounting plug-in's enums: export or import direction, the export and import
 * choices, the label kinds a package label can offer, and the setup wizard's pages in order.
 */
namespace Qualetec.Plugins.Accounting
{
    public class AccountingEnum
    {
        public enum ActionType
        {
            Export,
            Import
        }

        /// <summary>
        /// Values are the keys ExportOptionController gives its combo items.
        /// </summary>
        public enum ExportOption
        {
            Client = 1,
            Invoice = 2,
            Supplier = 3,
            SupplierInvoice = 4
        }

        /// <summary>
        /// The import numbers differ from ExportOption: Supplier is 2 here but 3 there, so casting
        /// a value from one enum to the other changes its meaning.
        /// </summary>
        public enum ImportOption
        {
            Client = 1,
            Supplier = 2
        }

        public enum LabelType
        {
            AccountingPackage,
            AccountingPackageSetup,
            AccountingPackageSetting
        }

        public enum WizardPage
        {
            IntroductionPage,
            AccountingSelectionPage,
            AccountingSettingPage,
            FinishPage
        }
    }
}
