/*
 * The setup wizard a plug-in group's preference page opens from its Setup Wizard button (accounting,
 * marketing): an introduction, the choice of package, the package's own setting control (made by the
 * group from the package's label) and a finish page. Finish closes it with OK, leaving the choice in
 * Package and the package's setting control in Setting.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Qualetec.Windows.Plugins.Dialogs
{
    public class frmPackageWizard : Form
    {
        private enum Page { IntroductionPage, SelectionPage, SettingPage, FinishPage }

        private readonly Panel pnlPage = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
        private readonly ListBox lstPackage = new ListBox { Name = "lstPackage", Dock = DockStyle.Fill };
        private readonly Button btnBack = new Button { Name = "btnBack", Text = "< Back" };
        private readonly Button btnNext = new Button { Name = "btnNext" };
        private readonly string _kind;
        private readonly Plugin[] _packages;
        private readonly Func<Plugin, object> _createSetting;
        private readonly Func<Plugin, string> _describeSetting;
        private Plugin _settingPackage;
        private Page _page;

        /// <param name="kind">the group's kind in the wizard's texts, as "accounting"</param>
        /// <param name="createSetting">the package's setting control, set up; null where it has none</param>
        public frmPackageWizard(string kind, Plugin[] packages, Func<Plugin, object> createSetting, Func<Plugin, string> describeSetting)
        {
            _kind = kind;
            _packages = packages;
            _createSetting = createSetting;
            _describeSetting = describeSetting;
            Text = char.ToUpper(kind[0]) + kind.Substring(1) + " Setup Wizard";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(440, 260);
            lstPackage.Items.AddRange(packages.Select(p => (object)p.Name).ToArray());
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, btnNext, btnBack });
            Controls.Add(pnlPage);
            Controls.Add(buttons);
            btnBack.Click += (s, e) => ShowPage(_page - 1);
            btnNext.Click += (s, e) => Next();
            ShowPage(Page.IntroductionPage);
        }

        public Plugin Package
        {
            get { return lstPackage.SelectedIndex < 0 ? null : _packages[lstPackage.SelectedIndex]; }
        }

        public object Setting { get; private set; }

        private void Next()
        {
            if (_page == Page.FinishPage) DialogResult = DialogResult.OK;
            else if (_page != Page.SelectionPage || Package != null) ShowPage(_page + 1);
        }

        private void ShowPage(Page page)
        {
            _page = page;
            pnlPage.Controls.Clear();
            if (page == Page.SelectionPage) pnlPage.Controls.Add(lstPackage);
            if (page == Page.SettingPage && _settingPackage != Package)
            {
                _settingPackage = Package;
                Setting = _createSetting(Package);
            }
            if (page == Page.SettingPage && Setting is Control)
            {
                ((Control)Setting).Dock = DockStyle.Top;
                pnlPage.Controls.Add((Control)Setting);
            }
            pnlPage.Controls.Add(new Label { Dock = DockStyle.Top, Height = 40, Text =
                page == Page.IntroductionPage ? "This wizard sets up the " + _kind + " package that exports and imports use." :
                page == Page.SelectionPage ? "Choose the " + _kind + " package:" :
                page == Page.SettingPage ? (Setting == null ? "The package has no settings." : _describeSetting(Package)) :
                "Click Finish to use " + Package.Name + "." });
            btnBack.Enabled = page != Page.IntroductionPage;
            btnNext.Text = page == Page.FinishPage ? "Finish" : "Next >";
        }
    }
}
