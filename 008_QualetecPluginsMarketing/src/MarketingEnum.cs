/*
 * Holds two enums: the kinds of marketing label and the ordered pages of a setup wizard.
 */
namespace Qualetec.Plugins.Marketing
{
    public class MarketingEnum
    {
        public enum LabelType
        {
            MarketingPackage,
            MarketingPackageSetup,
            MarketingPackageSetting
        }

        public enum WizardPage
        {
            IntroductionPage,
            MarketingSelectionPage,
            MarketingSettingPage,
            FinishPage
        }
    }
}
