/*
 * Queries companies, and GetCompany takes no arguments and returns a single ICompany.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ICompanyRepository : IUnitOfWorkRepository
    {
        IQueryable<ICompany> Find();
        ICompany GetCompany();
    }
}
