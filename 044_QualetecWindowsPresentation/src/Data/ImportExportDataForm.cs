/*
 * The import/export hub: one button for each import and export.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Args;
using Qualetec.Windows.View.Data;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Data
{
    public class ImportExportDataForm : SearchForm, IImportExportDataView, IImportExportDataControl
    {
        /// <summary>
        /// The top-down flow stacks the buttons in one column, in the order Add is called.
        /// </summary>
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };

        public ImportExportDataForm()
        {
            Controls.Add(_buttons);
            Add("Import customers", () => ImportCustomer);
            Add("Import vehicles", () => ImportVehicle);
            Add("Import invoices", () => ImportInvoice);
            Add("Export customers", () => ExportCustomer);
            Add("Export vehicles", () => ExportVehicle);
            Add("Export invoices", () => ExportInvoice);
            ClientSize = new System.Drawing.Size(260, 230);
        }

        /// <summary>
        /// Add takes a lambda rather than the event itself, because the event fields are still null
        /// when the constructor runs. The click handler calls the lambda to read whatever handlers
        /// are attached at click time; if none are attached, the click does nothing.
        /// </summary>
        private void Add(string text, Func<EventHandler> handler)
        {
            var button = new Button { Text = text, Width = 220 };
            button.Click += (s, e) => { var h = handler(); if (h != null) h(this, EventArgs.Empty); };
            _buttons.Controls.Add(button);
        }

        public event EventHandler ImportCustomer;
        public event EventHandler ImportVehicle;
        public event EventHandler ImportInvoice;
        public event EventHandler ExportCustomer;
        public event EventHandler ExportVehicle;
        public event EventHandler ExportInvoice;
        public event Action<CustomPropertyEventArgs> GetingCustomProperty;

        /// <summary>
        /// The form acts as its own data control, so DataControl returns this.
        /// </summary>
        public IImportExportDataControl DataControl { get { return this; } }
    }
}
