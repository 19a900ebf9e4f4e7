/*
 * Declares five request-reply WCF operations for insurance companies. ICompanyService inherits
 * this contract, so a service implementing ICompanyService must implement these operations too.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IInsuranceCompanyService
    {
        [OperationContract]
        FindInsuranceCompanyResponse FindInsuranceCompany(FindInsuranceCompanyRequest request);

        /// <summary>
        /// The summary find has its own request and response types, separate from those of
        /// FindInsuranceCompany.
        /// </summary>
        [OperationContract]
        FindInsuranceCompanySummaryResponse FindInsuranceCompanySummary(FindInsuranceCompanySummaryRequest request);

        [OperationContract]
        AddInsuranceCompanyResponse AddInsuranceCompany(AddInsuranceCompanyRequest request);

        [OperationContract]
        UpdateInsuranceCompanyResponse UpdateInsuranceCompany(UpdateInsuranceCompanyRequest request);

        [OperationContract]
        DeleteInsuranceCompanyResponse DeleteInsuranceCompany(DeleteInsuranceCompanyRequest request);
    }
}
