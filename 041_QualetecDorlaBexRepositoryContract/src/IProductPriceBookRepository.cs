/*
 * Declares the price book repository contract with two IQueryable roots, one over entities and one
 * over summaries.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IProductPriceBookRepository : IUnitOfWorkRepository
    {
        IQueryable<IProductPriceBook> Find();
        /// <summary>
        /// Returns an IQueryable of the DTO, so callers can keep composing filters before
        /// execution.
        /// </summary>
        IQueryable<ProductPriceBookSummary> AsSummary();
    }
}
