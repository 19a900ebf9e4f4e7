/*
 * Exposes product items, inventory, kitsets, product suppliers, categories, locations, stock
 * adjustment and price books as a per-call WCF service. Each operation passes its request through
 * BaseService.Execute, which checks the session and turns exceptions into failed responses. The
 * request then goes to ProductItemBusinessService or, for price books,
 * BusinessServices.ProductPriceBook. The service keeps no state, so any consistency between
 * related operations, such as between inventory updates and stock adjustments, is maintained only
 * by the business layer.
 */
using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service
{
    /// <summary>
    /// PerCall: WCF builds a new instance through the parameterless constructor for each call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class ProductItemService : BaseService,
          IProductItemService
        , IProductPriceBookService
    {
        public ProductItemService()
        {
        }

        #region IProductItemService

        /// <summary>
        /// Plain item, inventory and kitset lookups are separate operations on
        /// ProductItemBusinessService.
        /// </summary>
        public FindProductItemResponse FindProductItem(FindProductItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.FindProductItem(r), request);
        }

        public FindProductInventoryResponse FindProductInventory(FindProductInventoryRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.FindProductInventory(r), request);
        }

        public FindProductKitItemResponse FindProductKitItem(FindProductKitItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.FindProductKitItem(r), request);
        }

        public FindProductSummaryResponse FindProductSummary(FindProductSummaryRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.FindProductSummary(r), request);
        }

        /// <summary>
        /// Product-supplier links are only read here; this class has no add, update or delete
        /// operation for them.
        /// </summary>
        public FindProductSupplierResponse FindProductSupplier(FindProductSupplierRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.FindProductSupplier(r), request);
        }

        public FindProductSupplierSummaryResponse FindProductSupplierSummary(FindProductSupplierSummaryRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.FindProductSupplierSummary(r), request);
        }

        public FindCategoryResponse FindCategory(FindCategoryRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.FindCategory(r), request);
        }

        public FindLocationResponse FindLocation(FindLocationRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.FindLocation(r), request);
        }

        public AddProductItemResponse AddProductItem(AddProductItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.AddProductItem(r), request);
        }

        /// <summary>
        /// Inventory and kitset items are added through their own operations, each a separate
        /// business call from AddProductItem.
        /// </summary>
        public AddProductInventoryItemResponse AddProductInventoryItem(AddProductInventoryItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.AddProductInventoryItem(r), request);
        }

        public AddProductKitsetItemResponse AddProductKitsetItem(AddProductKitsetItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.AddProductKitsetItem(r), request);
        }

        public UpdateProductItemResponse UpdateProductItem(UpdateProductItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.UpdateProductItem(r), request);
        }

        public UpdateProductInventoryResponse UpdateProductInventory(UpdateProductInventoryRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.UpdateProductInventory(r), request);
        }

        public UpdateProductKitsetItemRespone UpdateProductKitsetItem(UpdateProductKitsetItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.UpdateProductKitsetItem(r), request);
        }

        public DeleteProductItemResponse DeleteProductItem(DeleteProductItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.DeleteProductItem(r), request);
        }

        /// <summary>
        /// Kitset items can be deleted separately, but inventory items have no delete operation of
        /// their own in this class.
        /// </summary>
        public DeleteProductKitsetItemResponse DeleteProductKitsetItem(DeleteProductKitsetItemRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.DeleteProductKitsetItem(r), request);
        }

        /// <summary>
        /// Stock changes go through AdjustStock, while UpdateProductInventory is a separate
        /// operation on the same business service.
        /// </summary>
        public AdjustStockResponse AdjustStock(AdjustStockRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.AdjustStock(r), request);
        }

        /// <summary>
        /// Categories and locations each have add, update and delete operations here, alongside
        /// their Find operations above.
        /// </summary>
        public AddCategoryResponse AddCategory(AddCategoryRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.AddCategory(r), request);
        }

        public UpdateCategoryResponse UpdateCategory(UpdateCategoryRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.UpdateCategory(r), request);
        }

        public DeleteCategoryResponse DeleteCategory(DeleteCategoryRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.DeleteCategory(r), request);
        }

        public AddLocationResponse AddLocation(AddLocationRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.AddLocation(r), request);
        }

        public UpdateLocationResponse UpdateLocation(UpdateLocationRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.UpdateLocation(r), request);
        }

        public DeleteLocationResponse DeleteLocation(DeleteLocationRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.DeleteLocation(r), request);
        }

        /// <summary>
        /// Forwarded unchanged to ProductItemBusinessService.ConvertProduct.
        /// </summary>
        public ConvertProductResponse ConvertProduct(ConvertProductRequest request)
        {
            return Execute(r => BusinessServices.ProductItemBusinessService.ConvertProduct(r), request);
        }

        /// <summary>
        /// Declared in the product-item region but handled by BusinessServices.ProductPriceBook,
        /// the same business service as the price-book operations below.
        /// </summary>
        public DeleteProductPriceBookResponse DeleteProductPriceBook(DeleteProductPriceBookRequest request)
        {
            return Execute(r => BusinessServices.ProductPriceBook.DeleteProductPriceBook(r), request);
        }

        #endregion

        #region IProductPriceBookService

        /// <summary>
        /// Price-book lookups go to BusinessServices.ProductPriceBook.
        /// </summary>
        public FindProductPriceBookResponse FindProductPriceBook(FindProductPriceBookRequest request)
        {
            return Execute(r => BusinessServices.ProductPriceBook.FindProductPriceBook(r), request);
        }

        public FindProductPriceBookSummaryResponse FindProductPriceBookSummary(FindProductPriceBookSummaryRequest request)
        {
            return Execute(r => BusinessServices.ProductPriceBook.FindProductPriceBookSummary(r), request);
        }

        /// <summary>
        /// Exposed as ImportProduct although it takes an ImportProductPriceBookRequest; one session
        /// check covers the whole import request.
        /// </summary>
        public ImportProductPriceBookResponse ImportProduct(ImportProductPriceBookRequest request)
        {
            return Execute(r => BusinessServices.ProductPriceBook.ImportProduct(r), request);
        }

        /// <summary>
        /// Assigning a category to a price book is one business call on
        /// BusinessServices.ProductPriceBook.
        /// </summary>
        public AssignCategoryToPriceBookResponse AssignCategoryToPriceBook(AssignCategoryToPriceBookRequest request)
        {
            return Execute(r => BusinessServices.ProductPriceBook.AssignCategoryToPriceBook(r), request);
        }

        #endregion
    }
}
