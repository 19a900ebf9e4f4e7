/*
 * Declares four request-reply WCF operations that IProductItemService inherits. Deleting a price
 * book is declared in IProductItemService, not in this contract.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IProductPriceBookService
    {
        [OperationContract]
        FindProductPriceBookResponse FindProductPriceBook(FindProductPriceBookRequest request);

        [OperationContract]
        FindProductPriceBookSummaryResponse FindProductPriceBookSummary(FindProductPriceBookSummaryRequest request);

        /// <summary>
        /// Clients call this ImportProduct, the method name, while its messages are
        /// ImportProductPriceBookRequest and ImportProductPriceBookResponse.
        /// </summary>
        [OperationContract]
        ImportProductPriceBookResponse ImportProduct(ImportProductPriceBookRequest request);

        [OperationContract]
        AssignCategoryToPriceBookResponse AssignCategoryToPriceBook(AssignCategoryToPriceBookRequest request);
    }
}
