/*
 * Declares the insurance company business contract: entity and summary searches plus add, update
 * and delete, each request mapped to its own response type.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IInsuranceCompanyBusiness
    {
        FindInsuranceCompanyResponse FindInsuranceCompany(FindInsuranceCompanyRequest request);
        /// <summary>
        /// The summary search has its own response type, separate from the full
        /// FindInsuranceCompanyResponse.
        /// </summary>
        FindInsuranceCompanySummaryResponse FindInsuranceCompanySummary(FindInsuranceCompanySummaryRequest request);
        AddInsuranceCompanyResponse AddInsuranceCompany(AddInsuranceCompanyRequest request);
        UpdateInsuranceCompanyResponse UpdateInsuranceCompany(UpdateInsuranceCompanyRequest request);
        DeleteInsuranceCompanyResponse DeleteInsuranceCompany(DeleteInsuranceCompanyRequest request);
    }
}
