/*
 * Import criteria: the price-file format, the supplier the prices belong to and the file.
 * BrowseFile is raised by the browse button; the presenter picks the file.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Plugins.Supplier.Controllers;
using Qualetec.Windows.Controls;

namespace Qualetec.Plugins.Supplier.Controls
{
    public class ProductImportControl : QualetecControl, IImportProductControl
    {
        private readonly SupplierFormatCombo _format = new SupplierFormatCombo { Dock = DockStyle.Fill };
        /// <summary>
        /// Rows are shown by SupplierName and valued by Id; SelectedSupplierId relies on Id being a
        /// Guid.
        /// </summary>
        private readonly ComboBox _supplier = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "SupplierName", ValueMember = "Id" };
        private readonly TextBox _path = new TextBox { Dock = DockStyle.Fill };

        public ProductImportControl()
        {
            // Three columns: fixed 80-pixel labels, an input that takes the remaining width, and
            // an auto-sized column that only the Browse button uses, on the file row.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            var browse = new Button { Text = "&Browse...", AutoSize = true };
            // The button only raises BrowseFile; choosing the file and writing ImportPath is left
            // to whoever handles the event.
            browse.Click += (s, e) => { if (BrowseFile != null) BrowseFile(this, e); };
            table.Controls.Add(new Label { Text = "Format", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(_format, 1, 0);
            table.Controls.Add(new Label { Text = "Supplier", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            table.Controls.Add(_supplier, 1, 1);
            table.Controls.Add(new Label { Text = "File", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
            table.Controls.Add(_path, 1, 2);
            table.Controls.Add(browse, 2, 2);
            Controls.Add(table);
        }

        public event EventHandler BrowseFile;

        public string SelectedFormat { get { return _format.FormatId; } }

        /// <summary>
        /// Returns Guid.Empty when nothing is selected or the value is not a Guid, for instance
        /// before Setup has bound the suppliers, so Empty means that no supplier is chosen.
        /// </summary>
        public Guid SelectedSupplierId { get { return _supplier.SelectedValue is Guid ? (Guid)_supplier.SelectedValue : Guid.Empty; } }

        public string ImportPath { get { return _path.Text; } set { _path.Text = value; } }

        public void Setup()
        {
            // The controller object is not kept; constructing it with the combo is all that is
            // done here.
            new SupplierFormatComboController(_format);
            // Loads supplier summaries with an empty request on the calling thread; a failed
            // response leaves the combo without a data source, so SelectedSupplierId stays Empty.
            var response = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest());
            if (response.Success) _supplier.DataSource = response.Suppliers;
        }

        public void SetInitialFocus()
        {
            // Focus starts on the format combo in the first row.
            _format.Focus();
        }
    }
}
