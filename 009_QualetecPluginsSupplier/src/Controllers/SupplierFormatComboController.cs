/*
 * Fills a supplier format combo from the formats that SupplierPluginLoader reports, once, during
 * construction. The display and value members are set before the list is assigned, and FormatId is
 * reset afterwards.
 */
using System.Linq;
using Qualetec.Windows.Desktop.Controls;
using Qualetec.Plugins.Supplier.Controls;

namespace Qualetec.Plugins.Supplier.Controllers
{
    class SupplierFormatComboController
    {
        #region Fields

        private SupplierFormatCombo _control;

        #endregion

        #region Constructor

        public SupplierFormatComboController(SupplierFormatCombo control)
        {
            _control = control;

            InitializeControl();
            InitializeData();
        }

        #endregion

        #region Private Methods

        private void InitializeControl()
        {
            _control.DisplayMember = "Description";
            _control.ValueMember = "Key";
        }

        private void InitializeData()
        {
            // Each item gets the format's Name for both constructor arguments; FormatId is set to
            // null only after the list is in place.
            var formats = SupplierPluginLoader.GetSupplierFormats().Select(s => new ComboItem<string>(s.Name, s.Name)).ToList();
            _control.Formats = formats;
            _control.FormatId = null;
        }

        #endregion
    }
}
