using System;
using System.Dynamic;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Translators;
using TordeMex;
using Library = TordeMex.Library;

namespace Qualetec.DorlaBex.Business.Translators
{
    /// <summary>
    /// InvoiceTemplateTranslator is used for translation of a Invoice to MS Word file
    /// </summary>
    public class InvoiceTemplateTranslator : TemplateTranslator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public InvoiceTemplateTranslator(TranslatorInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// Reads the core, overrides the base method
        /// </summary>
        protected override void ReadCore()
        {
            Invoice invoice = GetInvoiceObject(Info.ObjectId);
            dynamic expandoInvoice = CreateInvoiceExpandoObject(invoice);
            LibrarySources.Add(Library.Invoice, expandoInvoice);

            if (invoice.VehicleId.HasValue)
            {
                if (invoice.VehicleId.Value != Guid.Empty)
                    OtherTranslators.Add(new VehicleTemplateTranslator(new TranslatorInfo() {ObjectId = invoice.VehicleId.Value}));
                else
                    LibrarySources.Add(Library.Customer, GetCustomerObject(invoice.InvoiceTo));
            }
            else
                LibrarySources.Add(Library.Customer, GetCustomerObject(invoice.InvoiceTo));
            
            base.ReadCore();
        }

        /// <summary>
        /// Reads the data source that was passed to translator
        /// </summary>
        /// <param name="objects">Source objects could be Dictionary or anything else</param>
        protected override void ReadDataSource(params object[] objects)
        {
            base.ReadDataSource(objects);
            base.ReadDictionaryDataSource(objects);
        }

        private dynamic CreateInvoiceExpandoObject(Invoice invoice)
        {
            if (invoice == null)
                return null;

            dynamic dynamicInvoice = CreateExpandoObject(invoice);
            decimal total = invoice.Subtotal + invoice.TaxTotal;
            dynamicInvoice.Total = total;
            dynamicInvoice.TotalDue = total - invoice.PaidAmount;

            return dynamicInvoice;
        }

        /// <summary>Releases unmanaged and - optionally - managed resources</summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (OtherTranslators.Any())
                {
                    foreach (Translator translator in OtherTranslators)
                    {
                        translator.Dispose();
                    }
                }
            }
            base.Dispose(disposing);
        }
    }
}
