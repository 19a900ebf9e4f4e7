using System;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Translators;
using TordeMex;
using Library = TordeMex.Library;

namespace Qualetec.DorlaBex.Business.Translators
{
    /// <summary>
    /// WorkOrderTemplateTranslator is used for translation of a WorkOrder to MS Word file
    /// </summary>
    public class WorkOrderTemplateTranslator : TemplateTranslator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public WorkOrderTemplateTranslator(TranslatorInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// Reads the core, overrides the base method
        /// </summary>
        protected override void ReadCore()
        {
            WorkOrder workOrder = GetWorkOrderObject(Info.ObjectId);

            dynamic expandoWorkOrder = CreateWorkOrderExpandoObject(workOrder);
            LibrarySources.Add(Library.WorkOrder, expandoWorkOrder);

            if (workOrder.InsuranceCompanyId.HasValue)
                LibrarySources.Add(Library.InsuranceCompany, GetInsuranceObject(workOrder.InsuranceCompanyId.Value));

            if (workOrder.VehicleId != Guid.Empty)
                OtherTranslators.Add(new VehicleTemplateTranslator(new TranslatorInfo() {ObjectId = workOrder.VehicleId}));
            else
                LibrarySources.Add(Library.Customer, GetCustomerObject(workOrder.InvoiceTo));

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

        private dynamic CreateWorkOrderExpandoObject(WorkOrder workOrder)
        {
            if (workOrder == null)
                return null;

            dynamic dynamicWorkOrder = CreateExpandoObject(workOrder);
            dynamicWorkOrder.Total = workOrder.Subtotal + workOrder.TaxTotal;

            return dynamicWorkOrder;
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
