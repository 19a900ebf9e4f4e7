// Stands in for the supplier price-file formats, provider plug-ins that 009's "SupplierPlugin" group
// loads from Plugins\Suppliers (Qualetec.Plugins.*.dll); none came with the code.
// A plain comma-separated price file with a header row:
// product code, description, unit, trade (sell) price, buy (cost) price.
using Qualetec.Plugins.Supplier;

namespace Qualetec.Plugins.CsvPriceFile
{
    public class CsvPriceFilePlugin : SupplierPluginBase
    {
        public CsvPriceFilePlugin()
            : base("CSV price file", true)
        {
            Delimiter = ',';
            ProductHasHeaderField = true;
            ProductField = new ProductField(0, 1, 2, 3, 4);
        }
    }
}
