using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Translators;
using TordeMex;
using Library = TordeMex.Library;

namespace Qualetec.DorlaBex.Business.Translators
{
    /// <summary>
    /// SupplierInvoiceTemplateTranslator is used for translation of a Supplier Invoice to MS Word file
    /// </summary>
    public class SupplierInvoiceTemplateTranslator : TemplateTranslator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public SupplierInvoiceTemplateTranslator(TranslatorInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// Reads the core, overrides the base method
        /// </summary>
        protected override void ReadCore()
        {
            SupplierInvoice supplierInvoice = GetSupplierInvoiceObject(Info.ObjectId);
            LibrarySources.Add(Library.SupplierInvoice, supplierInvoice);
            LibrarySources.Add(Library.Supplier, GetSupplierObject(supplierInvoice.SupplierId));

            base.ReadCore();
        }
    }


}
