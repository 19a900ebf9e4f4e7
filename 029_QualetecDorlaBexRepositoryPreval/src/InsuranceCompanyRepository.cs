/*
 * Stores insurance companies in the prevalence system and lists them as summaries. Inserts,
 * updates and deletes are wrapped in the matching insurance-company commands, and keys come from
 * an integer number generator built on the same engine. FindInsuranceCompanySummary runs a private
 * query that projects every company into an InsuranceCompanySummary and passes no criteria or
 * paging to the base query command.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class InsuranceCompanyRepository : PrevalenceRepository<IInsuranceCompany>, IInsuranceCompanyRepository
    {
         public InsuranceCompanyRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        {
        }
         protected override INumberGenerator<string> CreateNumberGenerator(Bamboo.Prevalence.PrevalenceEngine context)
         {
             return new IntNumberGenerator(context);
         }
        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IInsuranceCompany obj)
        {
            return new AddInsuranceCompanyCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IInsuranceCompany obj)
        {
            return new UpdateInsuranceCompanyCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IInsuranceCompany obj)
        {
            return new DeleteInsuranceCompanyCommand(obj);
        }

        public override IQueryable<IInsuranceCompany> Find()
        {
            return QualetecContext.InsuranceCompanies.AsQueryable();
        }
      
        protected override string GetKey()
        {
            return "InsuranceCompany";
        }

        public QueryResult<InsuranceCompanySummary> FindInsuranceCompanySummary(FindInsuranceCompanySummaryRequest request)
        {
            return ExecuteQuery(new InsuranceCompanySummaryQuery());
        }

        /// <summary>
        /// Takes no arguments and hands a null Query to the base class, so no request values reach
        /// this query.
        /// </summary>
        private class InsuranceCompanySummaryQuery : QueryCommand<InsuranceCompanySummary>
        {
            public InsuranceCompanySummaryQuery()
                : base(null)
            {
            }

            protected override IQueryable<InsuranceCompanySummary> Find()
            {
                // Missing work or mobile numbers become empty strings, unlike the employee name
                // summary, which leaves Phone null. The other fields are copied as stored.
                return QualetecSystem.InsuranceCompanies.Select(c => new InsuranceCompanySummary
                {
                    Id = c.Id,
                    CompanyCode = c.CompanyCode,
                    CompanyName = c.CompanyName,
                    PhoneWork = c.PhoneWork == null ? "" : c.PhoneWork.ToString(),
                    Mobile = c.Mobile == null ? "" : c.Mobile.ToString(),
                    Email = c.Email
                })
                .AsQueryable<InsuranceCompanySummary>();
            }
        }
    }
}
