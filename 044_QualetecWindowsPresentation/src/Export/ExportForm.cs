/*
 * The data export: one tab each for customers, vehicles and invoices; the open tab is the one exported.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.View.Export;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Export.Controls;

namespace Qualetec.Windows.Presentation.Export
{
    /// <summary>
    /// A tab control with one export panel per tab sits above a bottom row of Export and Cancel
    /// buttons that only raise their events. Control hands the presenter the panel on the open tab.
    /// </summary>
    public class ExportForm : SearchForm, IExportView
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public ExportForm()
        {
            AddTab("Customers", new ExportCustomerControl());
            AddTab("Vehicles", new ExportVehicleControl());
            AddTab("Invoices", new ExportInvoiceControl());
            // The tabs are added before the button row, so the row docks to the bottom first and
            // the tabs fill the rest.
            Controls.Add(_tabs);
            // Right-to-left flow puts the first-added button, Cancel, at the right edge with
            // Export to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "&Cancel", AutoSize = true };
            cancel.Click += (s, e) => { if (Cancel != null) Cancel(this, EventArgs.Empty); };
            var export = new Button { Text = "&Export", AutoSize = true };
            export.Click += (s, e) => { if (Export != null) Export(this, EventArgs.Empty); };
            buttons.Controls.AddRange(new Control[] { cancel, export });
            Controls.Add(buttons);
            ClientSize = new System.Drawing.Size(480, 400);
        }

        private void AddTab(string text, Control control)
        {
            var page = new TabPage(text);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            _tabs.TabPages.Add(page);
        }

        public event EventHandler Cancel;
        public event EventHandler Export;

        public IExportDataControl Control
        {
            // Reads the panel that AddTab placed at index 0 of the page. Returns null when no tab
            // is selected or that control lacks the interface.
            get { return _tabs.SelectedTab == null ? null : _tabs.SelectedTab.Controls[0] as IExportDataControl; }
        }
    }
}
