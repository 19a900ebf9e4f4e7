/*
 * Declares the insurance company repository contract: an IQueryable over IInsuranceCompany plus a
 * paged-style summary lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IInsuranceCompanyRepository : IUnitOfWorkRepository
    {
        IQueryable<IInsuranceCompany> Find();
        /// <summary>
        /// The only request-based lookup here returns the InsuranceCompanySummary DTO rather than
        /// IInsuranceCompany entities.
        /// </summary>
        QueryResult<InsuranceCompanySummary> FindInsuranceCompanySummary(FindInsuranceCompanySummaryRequest request);
    }
}
