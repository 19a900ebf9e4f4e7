/*
 * Repository for IReport records over a prevalence engine. Insert, update and delete map to report
 * command objects for the base PrevalenceRepository, and Find exposes the context's Reports as a
 * queryable.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    /// <summary>
    /// Unlike the other repositories in this namespace, it does not override GetKey and defines no
    /// query objects of its own.
    /// </summary>
    public class ReportRepository : PrevalenceRepository<IReport>, IReportRepository
    {
        public ReportRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(IReport obj)
        {
            return new AddReportCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IReport obj)
        {
            return new UpdateReportCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IReport obj)
        {
            return new DeleteReportCommand(obj);
        }

        public override IQueryable<IReport> Find()
        {
            return QualetecContext.Reports.AsQueryable();
        }
    }
}
