/*
 * Declares the license repository contract: an IQueryable over ILicense plus a FindLicenseRequest
 * lookup returning a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ILicenseRepository : IUnitOfWorkRepository
    {
        IQueryable<ILicense> Find();
        QueryResult<ILicense> FindLicense(FindLicenseRequest request);
    }
}
