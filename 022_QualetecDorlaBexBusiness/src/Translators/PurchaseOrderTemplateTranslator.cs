using System.Dynamic;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Translators;
using TordeMex;
using Library = TordeMex.Library;

namespace Qualetec.DorlaBex.Business.Translators
{
    /// <summary>
    /// PurchaseOrderTemplateTranslator is used for translation of a Purchase Order to MS Word file
    /// </summary>
    public class PurchaseOrderTemplateTranslator : TemplateTranslator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public PurchaseOrderTemplateTranslator(TranslatorInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// Reads the core, overrides the base method
        /// </summary>
        protected override void ReadCore()
        {
            PurchaseOrder purchaseOrder = GetPurchaseOrderObject(Info.ObjectId);

            LibrarySources.Add(Library.PurchaseOrder, purchaseOrder);
            LibrarySources.Add(Library.Supplier, GetSupplierObject(purchaseOrder.SupplierId));

            base.ReadCore();
        }
    }
}
