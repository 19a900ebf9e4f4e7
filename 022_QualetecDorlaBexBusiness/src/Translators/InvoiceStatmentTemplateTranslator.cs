/*
 * Builds the data for a customer statement document. When an object id is given, ReadCore adds the
 * customer and, if one is found, a finance summary to LibrarySources before handing over to the
 * base class. GetCustomerFinanceSummary picks a month and year from the first request parameter
 * and asks the customer business layer for the summary. CreateFinanceExpandoObject flattens that
 * summary into a dynamic object and adds a computed Total. Dispose disposes any other translators
 * before the base class disposes.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Translators;
using ValroRen;
using Newtonsoft.Json;

namespace Qualetec.DorlaBex.Business.Translators
{
    /// <summary>
    /// InvoiceStatmentTemplateTranslator is used for translation of a customer statement to MS Word file
    /// </summary>
    public class InvoiceStatmentTemplateTranslator : TemplateTranslator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public InvoiceStatmentTemplateTranslator(TranslatorInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// Reads the core, overrides the base method
        /// </summary>
        protected override void ReadCore()
        {
            // An empty id skips both lookups, so neither the Customer nor the FinanceSummary entry
            // is added.
            if (Info.ObjectId != Guid.Empty)
            {
                LibrarySources.Add(TordeMex.Library.Customer, GetCustomerObject(Info.ObjectId));
                FinanceSummary customerFinanceSummary = GetCustomerFinanceSummary(Info.ObjectId);
                // If no summary comes back, the FinanceSummary key is left out instead of being
                // stored as null.
                if (customerFinanceSummary != null)
                {
                    dynamic customerFinanaceSummaryObject = CreateFinanceExpandoObject(customerFinanceSummary);
                    LibrarySources.Add(TordeMex.Library.FinanceSummary, customerFinanaceSummaryObject);
                }
            }
            // The base step runs only after this class has added its own sources.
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

        private dynamic CreateFinanceExpandoObject(FinanceSummary financeSummary)
        {
            dynamic dynamicEntity = new System.Dynamic.ExpandoObject();

            var dynamicDictionary = (IDictionary<string, Object>)dynamicEntity;
            // Reflection copies every public property's name and current value into the expando,
            // so the template can address each property by name.
            var sourceProperties = financeSummary.GetType().GetProperties();
            foreach (var property in sourceProperties)
            {
                dynamicDictionary.Add(property.Name,
                                      property.GetValue(financeSummary, null));
            }
            // Total is the sum of the five balance levels, for example 10 + 20 + 0 + 5 + 0 = 35.
            // If the summary already had a property named Total, this Add would throw on the
            // duplicate key.
            dynamicDictionary.Add("Total", (financeSummary.BalanceDueLevel1 +
                                           financeSummary.BalanceDueLevel2 +
                                           financeSummary.BalanceDueLevel3 +
                                           financeSummary.BalanceDueLevel4 +
                                           financeSummary.BalanceDueLevel5));
            return dynamicEntity;
        }

        private FinanceSummary GetCustomerFinanceSummary(Guid customerId)
        {
            KeyValue<string,string>[] parameters = Info.Params;
            int? year =null;
            int? month = null;
            if (parameters != null && parameters.Any())
            {
                // Only the first parameter is read; its value is JSON whose Key is the month and
                // whose Value is the year. With no parameters, both stay null in the request.
                var monthYear = JsonConvert.DeserializeObject<KeyValue<int,int>>(parameters.First().Value);
                month = monthYear.Key;
                year = monthYear.Value;
            }
            
            ICustomerBusiness customerBusiness = ObjectFactory.Resolve<CustomerBusiness>();
            var response = customerBusiness.FindFinanceSummary(new FindFinanceSummaryRequest
                {
                    EntityId = customerId,
                    Month = month,
                    Year = year
                });

            return response.FinanceSummary;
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
