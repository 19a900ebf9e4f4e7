/*
 * Declares price-book operations: finding price books and their summaries, importing products,
 * assigning a category to a price book and deleting a price book, each through a request and its
 * response.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IProductPriceBookBusiness
    {
        FindProductPriceBookResponse FindProductPriceBook(FindProductPriceBookRequest request);
        FindProductPriceBookSummaryResponse FindProductPriceBookSummary(FindProductPriceBookSummaryRequest request);
        ImportProductPriceBookResponse ImportProduct(ImportProductPriceBookRequest request);
        AssignCategoryToPriceBookResponse AssignCategoryToPriceBook(AssignCategoryToPriceBookRequest request);
        DeleteProductPriceBookResponse DeleteProductPriceBook(DeleteProductPriceBookRequest request);
    }
}
