/*
 * Persists report templates in the prevalence engine: insert, update and delete each map to their
 * own report template command object, which the base repository uses for writes, and reads go
 * straight to the report template collection held by the context.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence
{
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository.Contract;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;

    public class ReportTemplateRepository : PrevalenceRepository<IReportTemplate>, IReportTemplateRepository
    {
        public ReportTemplateRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(IReportTemplate obj)
        {
            return new AddReportTemplateCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IReportTemplate obj)
        {
            return new UpdateReportTemplateCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IReportTemplate obj)
        {
            return new DeleteReportTemplateCommand(obj);
        }

        public override System.Linq.IQueryable<IReportTemplate> Find()
        {
            // Exposes the collection as a queryable with no filter, so callers compose their own
            // conditions over every stored template.
            return this.QualetecContext.ReportTemplates.AsQueryable<IReportTemplate>();
        }
    }
}
