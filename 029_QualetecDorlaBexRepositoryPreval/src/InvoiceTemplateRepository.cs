/*
 * Adapts invoice templates to the prevalence-backed generic repository. The three factory
 * overrides each wrap a template in its add, update or delete command object. Find exposes the
 * context's InvoiceTemplates collection as an IQueryable that the base class and callers can
 * query.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class InvoiceTemplateRepository : PrevalenceRepository<IInvoiceTemplate>, IInvoiceTemplateRepository
    {
        public InvoiceTemplateRepository(PrevalenceEngine context) : base(context){}

        protected override ICommand CreateInsertCommand(IInvoiceTemplate obj)
        {
            return new AddInvoiceTemplateCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IInvoiceTemplate obj)
        {
            return new UpdateInvoiceTemplateCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IInvoiceTemplate obj)
        {
            return new DeleteInvoiceTemplateCommand(obj);
        }

        /// <summary>
        /// The collection is returned as a queryable, so any filters composed on it run only when
        /// the result is enumerated.
        /// </summary>
        public override IQueryable<IInvoiceTemplate> Find()
        {
            return this.QualetecContext.InvoiceTemplates.AsQueryable();
        }
    }
}
