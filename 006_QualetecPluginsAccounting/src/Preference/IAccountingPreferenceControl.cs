/*
 * Preference control contract for accounting settings: a write-only package name, a container
 * control for package-specific content, and a SetupWizard event.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Interfaces;
using System;
using System.Windows.Forms;

namespace Qualetec.Plugins.Accounting.Preference
{
    public interface IAccountingPreferenceControl : IPreferenceSettingControl, IControlDataBinding
    {
        event EventHandler SetupWizard;

        string AccountingPackage { set; }

        Control AccountingContainer { get; }
    }
}
