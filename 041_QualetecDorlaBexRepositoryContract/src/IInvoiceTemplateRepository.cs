/*
 * Declares the invoice template repository contract, exposing only an IQueryable over
 * IInvoiceTemplate.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IInvoiceTemplateRepository : IUnitOfWorkRepository
    {
        IQueryable<IInvoiceTemplate> Find();
    }
}
