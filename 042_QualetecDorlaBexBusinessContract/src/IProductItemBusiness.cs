/*
 * Declares the product operations of the business layer: finding and maintaining product items,
 * inventory entries and kitset items, product suppliers, categories and locations, plus stock
 * adjustment and product conversion. Most members take one request and return its response. Two
 * Process members instead take a unit of work from the caller and return nothing, so their work
 * joins whatever the caller already has open.
 */
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IProductItemBusiness
    {
        FindProductItemResponse FindProductItem(FindProductItemRequest request);
        FindProductInventoryResponse FindProductInventory(FindProductInventoryRequest request);
        FindProductKitItemResponse FindProductKitItem(FindProductKitItemRequest request);
        FindProductSummaryResponse FindProductSummary(FindProductSummaryRequest request);
        FindProductSupplierResponse FindProductSupplier(FindProductSupplierRequest request);
        FindProductSupplierSummaryResponse FindProductSupplierSummary(FindProductSupplierSummaryRequest request);
        FindCategoryResponse FindCategory(FindCategoryRequest request);
        FindLocationResponse FindLocation(FindLocationRequest request);
        AddProductItemResponse AddProductItem(AddProductItemRequest request);
        AddProductInventoryItemResponse AddProductInventoryItem(AddProductInventoryItemRequest request);
        AddProductKitsetItemResponse AddProductKitsetItem(AddProductKitsetItemRequest request);
        UpdateProductItemResponse UpdateProductItem(UpdateProductItemRequest request);
        UpdateProductInventoryResponse UpdateProductInventory(UpdateProductInventoryRequest request);
        UpdateProductKitsetItemRespone UpdateProductKitsetItem(UpdateProductKitsetItemRequest request);
        DeleteProductItemResponse DeleteProductItem(DeleteProductItemRequest request);
        DeleteProductKitsetItemResponse DeleteProductKitsetItem(DeleteProductKitsetItemRequest request);
        /// <summary>
        /// Stock adjustment has its own request and response types, separate from the inventory
        /// update members.
        /// </summary>
        AdjustStockResponse AdjustStock(AdjustStockRequest request);
        AddCategoryResponse AddCategory(AddCategoryRequest request);
        UpdateCategoryResponse UpdateCategory(UpdateCategoryRequest request);
        DeleteCategoryResponse DeleteCategory(DeleteCategoryRequest request);
        AddLocationResponse AddLocation(AddLocationRequest request);
        UpdateLocationResponse UpdateLocation(UpdateLocationRequest request);
        DeleteLocationResponse DeleteLocation(DeleteLocationRequest request);
        /// <summary>
        /// Takes the concrete UnitOfWork, while ProcessUpdateProductInventory below takes
        /// IUnitOfWork; a caller holding only the interface cannot reach this one without the
        /// concrete type.
        /// </summary>
        void ProcessAddProductItem(AddProductItemRequest request, UnitOfWork uow);
        ConvertProductResponse ConvertProduct(ConvertProductRequest request);
        void ProcessUpdateProductInventory(UpdateProductInventoryRequest request, IUnitOfWork uow);
    }
}
