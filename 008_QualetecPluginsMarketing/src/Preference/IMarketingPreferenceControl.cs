/*
 * Declares the marketing preference page: a setup-wizard event, a write-only marketing package
 * name and an accounting container control.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Plugins.Marketing.Preference
{
    public interface IMarketingPreferenceControl : IPreferenceSettingControl, IControlDataBinding
    {
        event EventHandler SetupWizard;

        string MarketingPackage { set; }

        Control AccountingContainer { get; }
    }
}
