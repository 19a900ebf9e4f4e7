using System.Windows.Forms;
using Qualetec.Plugins.Accounting.Controllers;
using Qualetec.Windows.Desktop.Controls.CustomTextCombo;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// Offers the exports the chosen accounting package supports; the value of an item is its
    /// AccountingEnum.ExportOption. ExportOptionController fills the list.
    /// </summary>
    public class ExportOptionCombo : CustomMultiColumnCombo
    {
        public override void Setup()
        {
            AddColumn("Key", "Key", "Key", false);
            AddColumn("Description", "Option", "Description", DataGridViewAutoSizeColumnMode.Fill, true);
            new ExportOptionController(this);
            base.Setup();
        }
    }

    /// <summary>
    /// Offers the imports of the chosen accounting package; the value of an item is its
    /// AccountingEnum.ImportOption. ImportOptionController fills the list.
    /// </summary>
    public class ImportOptionCombo : CustomMultiColumnCombo
    {
        public override void Setup()
        {
            AddColumn("Key", "Key", "Key", false);
            AddColumn("Description", "Option", "Description", DataGridViewAutoSizeColumnMode.Fill, true);
            new ImportOptionController(this);
            base.Setup();
        }
    }
}
