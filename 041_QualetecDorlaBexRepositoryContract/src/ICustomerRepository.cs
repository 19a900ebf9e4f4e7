/*
 * Repository contract for customers: Find and All return IQueryable of ICustomer, and the request
 * methods return customer entities, CustomerSummary DTOs or EntitySummaryName rows.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ICustomerRepository : IUnitOfWorkRepository
    {
        IQueryable<ICustomer> Find();
        IQueryable<ICustomer> All();
        QueryResult<ICustomer> FindCustomer(FindCustomerRequest request);
        QueryResult<CustomerSummary> FindCustomerSummary(FindCustomerSummaryRequest request);
        /// <summary>
        /// Takes the same FindEntitySummaryNameRequest as IContactRepository.FindContactNameSummary
        /// and returns the same EntitySummaryName type.
        /// </summary>
        QueryResult<EntitySummaryName> FindCustomerSummaryName(FindEntitySummaryNameRequest request);
    }
}
