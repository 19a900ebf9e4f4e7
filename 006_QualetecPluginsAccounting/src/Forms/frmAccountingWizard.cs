/*
 * The accounting setup wizard the preference page's Setup Wizard button opens: an introduction,
 * the choice of package, the package's own setting control (from its label) and a finish page.
 * Finish closes it with OK, leaving the choice in Package and its settings in Values.
 */
using System.Linq;
using System.Windows.Forms;
using Qualetec.Plugins.Accounting.Contracts;
using Qualetec.Windows.Plugins;
using Page = Qualetec.Plugins.Accounting.AccountingEnum.WizardPage;

namespace Qualetec.Plugins.Accounting.Forms
{
    public class frmAccountingWizard : Form
    {
        private readonly Panel pnlPage = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
        private readonly ListBox lstPackage = new ListBox { Name = "lstPackage", Dock = DockStyle.Fill };
        private readonly Button btnBack = new Button { Name = "btnBack", Text = "< Back" };
        private readonly Button btnNext = new Button { Name = "btnNext" };
        private readonly IPluginAccounting[] _packages;
        private IPluginAccounting _settingPackage;
        private IAccountingSettingControl _setting;
        private Page _page;

        public frmAccountingWizard(IPluginAccounting[] packages)
        {
            _packages = packages;
            Text = "Accounting Setup Wizard";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(440, 260);
            lstPackage.Items.AddRange(packages.Select(p => (object)((Plugin)p).Name).ToArray());
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, btnNext, btnBack });
            Controls.Add(pnlPage);
            Controls.Add(buttons);
            btnBack.Click += (s, e) => ShowPage(_page - 1);
            btnNext.Click += (s, e) => Next();
            ShowPage(Page.IntroductionPage);
        }

        public IPluginAccounting Package
        {
            get { return lstPackage.SelectedIndex < 0 ? null : _packages[lstPackage.SelectedIndex]; }
        }

        public string Values
        {
            get { return _setting == null ? null : _setting.GetValues(); }
        }

        private void Next()
        {
            if (_page == Page.FinishPage) DialogResult = DialogResult.OK;
            else if (_page != Page.AccountingSelectionPage || Package != null) ShowPage(_page + 1);
        }

        private void ShowPage(Page page)
        {
            _page = page;
            pnlPage.Controls.Clear();
            if (page == Page.AccountingSelectionPage) pnlPage.Controls.Add(lstPackage);
            if (page == Page.AccountingSettingPage && _settingPackage != Package)
            {
                _settingPackage = Package;
                _setting = Package.Label == null ? null : Package.Label.CreateLabel(AccountingEnum.LabelType.AccountingPackageSetting);
                if (_setting != null) _setting.Setup();
            }
            if (page == Page.AccountingSettingPage && _setting is Control)
            {
                ((Control)_setting).Dock = DockStyle.Top;
                pnlPage.Controls.Add((Control)_setting);
            }
            pnlPage.Controls.Add(new Label { Dock = DockStyle.Top, Height = 40, Text =
                page == Page.IntroductionPage ? "This wizard sets up the accounting package that exports and imports use." :
                page == Page.AccountingSelectionPage ? "Choose the accounting package:" :
                page == Page.AccountingSettingPage ? (_setting == null ? "The package has no settings." : Package.Label.GetAccountingLabelDescription(AccountingEnum.LabelType.AccountingPackageSetting)) :
                "Click Finish to use " + ((Plugin)Package).Name + "." });
            btnBack.Enabled = page != Page.IntroductionPage;
            btnNext.Text = page == Page.FinishPage ? "Finish" : "Next >";
        }
    }
}
