/*
 * Declares twenty-five WCF operations over product items, inventory, kitsets, suppliers,
 * categories, locations and stock. It also inherits the four price book operations, so the
 * contract holds twenty-nine operations in all. Each takes one request message and returns one
 * response, and a service implementing this interface must implement the inherited operations as
 * well.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    /// <summary>
    /// Inheriting IProductPriceBookService adds its find, summary find, import and
    /// category-assignment operations to this contract.
    /// </summary>
    [ServiceContract]
    public interface IProductItemService : IProductPriceBookService
    {
        /// <summary>
        /// WCF uses the method name as the operation name, so renaming any method here changes the
        /// operation that clients see.
        /// </summary>
        [OperationContract]
        FindProductItemResponse FindProductItem(FindProductItemRequest request);

        [OperationContract]
        FindProductInventoryResponse FindProductInventory(FindProductInventoryRequest request);

        [OperationContract]
        FindProductKitItemResponse FindProductKitItem(FindProductKitItemRequest request);

        [OperationContract]
        FindProductSummaryResponse FindProductSummary(FindProductSummaryRequest request);

        [OperationContract]
        FindProductSupplierResponse FindProductSupplier(FindProductSupplierRequest request);

        [OperationContract]
        FindProductSupplierSummaryResponse FindProductSupplierSummary(FindProductSupplierSummaryRequest request);

        [OperationContract]
        FindCategoryResponse FindCategory(FindCategoryRequest request);

        [OperationContract]
        FindLocationResponse FindLocation(FindLocationRequest request);

        /// <summary>
        /// Items, inventory items and kitset items each have their own add operation and message
        /// types. Items and kitset items also have delete operations, but inventory has none of its
        /// own.
        /// </summary>
        [OperationContract]
        AddProductItemResponse AddProductItem(AddProductItemRequest request);

        [OperationContract]
        AddProductInventoryItemResponse AddProductInventoryItem(AddProductInventoryItemRequest request);

        [OperationContract]
        AddProductKitsetItemResponse AddProductKitsetItem(AddProductKitsetItemRequest request);

        [OperationContract]
        UpdateProductItemResponse UpdateProductItem(UpdateProductItemRequest request);

        [OperationContract]
        UpdateProductInventoryResponse UpdateProductInventory(UpdateProductInventoryRequest request);

        [OperationContract]
        UpdateProductKitsetItemRespone UpdateProductKitsetItem(UpdateProductKitsetItemRequest request);

        [OperationContract]
        DeleteProductItemResponse DeleteProductItem(DeleteProductItemRequest request);

        [OperationContract]
        DeleteProductKitsetItemResponse DeleteProductKitsetItem(DeleteProductKitsetItemRequest request);

        /// <summary>
        /// AdjustStock is a separate operation from UpdateProductInventory and has its own message
        /// pair.
        /// </summary>
        [OperationContract]
        AdjustStockResponse AdjustStock(AdjustStockRequest request);

        [OperationContract]
        AddCategoryResponse AddCategory(AddCategoryRequest request);

        [OperationContract]
        UpdateCategoryResponse UpdateCategory(UpdateCategoryRequest request);

        [OperationContract]
        DeleteCategoryResponse DeleteCategory(DeleteCategoryRequest request);

        [OperationContract]
        AddLocationResponse AddLocation(AddLocationRequest request);

        [OperationContract]
        UpdateLocationResponse UpdateLocation(UpdateLocationRequest request);

        [OperationContract]
        DeleteLocationResponse DeleteLocation(DeleteLocationRequest request);

        [OperationContract]
        ConvertProductResponse ConvertProduct(ConvertProductRequest request);

        /// <summary>
        /// Declared here rather than in IProductPriceBookService, so IProductPriceBookService on
        /// its own does not expose it.
        /// </summary>
        [OperationContract]
        DeleteProductPriceBookResponse DeleteProductPriceBook(DeleteProductPriceBookRequest request);
    }
}
