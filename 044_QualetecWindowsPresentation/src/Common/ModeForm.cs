/*
 * The plain add/edit screen: the view's controls stacked in a tab control above the commit bar.
 * A change in any FieldControl enables the commit button (Update(true)). The tab control is named
 * as plug-ins look it up: "tab" and the form's name without "Form" (tabCustomer, tabRole, ...).
 */
using System.Windows.Forms;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presentation.Common
{
    public class ModeForm : QualetecFormMode, IControlDataBinding
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public ModeForm()
        {
            Name = GetType().Name;
            _tabs.Name = "tab" + GetType().Name.Replace("Form", "");
            Controls.Add(_tabs);
            _tabs.BringToFront();
            ClientSize = new System.Drawing.Size(560, 480);
        }

        protected T Part<T>(string caption, T control) where T : Control
        {
            var page = new TabPage(caption);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            _tabs.TabPages.Add(page);
            var field = control as FieldControl;
            if (field != null) field.Changed += (s, e) => Update(true);
            return control;
        }

        public virtual void BeginDataBinding()
        {
            foreach (TabPage page in _tabs.TabPages)
                foreach (var c in page.Controls)
                    if (c is IControlDataBinding) ((IControlDataBinding)c).BeginDataBinding();
        }

        public virtual void EndDataBinding()
        {
            foreach (TabPage page in _tabs.TabPages)
                foreach (var c in page.Controls)
                    if (c is IControlDataBinding) ((IControlDataBinding)c).EndDataBinding();
        }
    }
}
