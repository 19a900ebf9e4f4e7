/*
 * The supplier price-file formats: one entry per format plug-in loaded into the supplier group.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Qualetec.Windows.Desktop.Controls;

namespace Qualetec.Plugins.Supplier.Controls
{
    public class SupplierFormatCombo : ComboBox
    {
        public SupplierFormatCombo()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public List<ComboItem<string>> Formats
        {
            set { DataSource = value; }
        }

        public string FormatId
        {
            get { return SelectedValue as string; }
            set { SelectedValue = (object)value ?? string.Empty; }
        }
    }
}
