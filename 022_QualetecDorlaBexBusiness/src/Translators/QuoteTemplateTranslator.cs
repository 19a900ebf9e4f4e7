using System;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Translators;
using TordeMex;
using Library = TordeMex.Library;

namespace Qualetec.DorlaBex.Business.Translators
{
    /// <summary>
    /// QuoteTemplateTranslator is used for translation of a Quote to MS Word file
    /// </summary>
    public class QuoteTemplateTranslator : TemplateTranslator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public QuoteTemplateTranslator(TranslatorInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// Reads the core, overrides the base method
        /// </summary>
        protected override void ReadCore()
        {
            Quote quote = GetQuoteObject(Info.ObjectId);

            dynamic expandoQuote = CreateQuoteExpandoObject(quote);
            LibrarySources.Add(Library.Quote, expandoQuote);

            if (quote.InsuranceCompanyId.HasValue)
                LibrarySources.Add(Library.InsuranceCompany, GetInsuranceObject(quote.InsuranceCompanyId.Value));

            if (quote.VehicleId != Guid.Empty)
                OtherTranslators.Add(new VehicleTemplateTranslator(new TranslatorInfo() { ObjectId = quote.VehicleId}));
            else
                LibrarySources.Add(Library.Customer, GetCustomerObject(quote.QuoteTo));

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

        private dynamic CreateQuoteExpandoObject(Quote quote)
        {
            if (quote == null)
                return null;

            dynamic dynamicQuote = CreateExpandoObject(quote);
            dynamicQuote.Total = quote.Subtotal + quote.TaxTotal;

            return dynamicQuote;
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
