/*
 * Exposes product item, inventory, kitset, category, location, stock and price book operations as
 * a client-side proxy. Every public method hands its request to the inherited Execute, together
 * with a lambda that calls the operation of the same name on the channel c. The constructor passes
 * the session id, machine name, port and protocol type to ServiceProxyBase and then turns on
 * ReuseChannel. GetWebServiceConfig supplies the setting that holds the product item web service
 * URI. UserSessionId lets callers swap the inherited SessionId after construction. The proxy
 * methods neither inspect nor change requests or responses.
 */
using System;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    /// <summary>
    /// One object implements both IProductItemService and IProductPriceBookService, but the channel
    /// type argument is IProductItemServiceChannel, so the price book calls below cast the channel
    /// before invoking it.
    /// </summary>
    public class ProductItemServiceProxy:ServiceProxyBase<IProductItemServiceChannel>,IProductItemService,IProductPriceBookService,ISession
    {
        /// <summary>
        /// All four arguments go unchanged to the base constructor; protocolType is passed on as a
        /// plain int with no range check here.
        /// </summary>
        public ProductItemServiceProxy(Guid userSessionId, string machineName, int port, int protocolType)
            : base(userSessionId,machineName, port, protocolType)
        {
            // The base constructor runs before this body, so it sees ReuseChannel at its default
            // value; only code running after construction sees true.
            ReuseChannel = true;
        }

        /// <summary>
        /// Write-only: callers can replace the session, but they cannot read it back through this
        /// property. The value goes into the inherited SessionId.
        /// </summary>
        public Guid UserSessionId
        {
            set { SessionId = value; }
        }

        /// <summary>
        /// Overrides the base hook for the endpoint setting.
        /// WebServiceConfiguration.ProductItem_WebService_Uri is read anew on every call; nothing
        /// is cached in this class.
        /// </summary>
        protected override string GetWebServiceConfig()
        {
            return WebServiceConfiguration.ProductItem_WebService_Uri;
        }

        public FindProductItemResponse FindProductItem(FindProductItemRequest request)
        {
            // This is the pattern for every operation below. The lambda is not run here. Execute
            // receives it along with the same request object, and because the lambda captures
            // request, the call it makes on c carries the caller's original request.
            return Execute<FindProductItemRequest, FindProductItemResponse>(c => c.FindProductItem(request), request);
        }

        public FindProductInventoryResponse FindProductInventory(FindProductInventoryRequest request)
        {
            return Execute<FindProductInventoryRequest, FindProductInventoryResponse>(c => c.FindProductInventory(request), request);
        }

        public FindProductKitItemResponse FindProductKitItem(FindProductKitItemRequest request)
        {
            return Execute<FindProductKitItemRequest, FindProductKitItemResponse>(c => c.FindProductKitItem(request), request);
        }

        public FindProductSummaryResponse FindProductSummary(FindProductSummaryRequest request)
        {
            return Execute<FindProductSummaryRequest, FindProductSummaryResponse>(c => c.FindProductSummary(request), request);
        }

        public FindProductSupplierResponse FindProductSupplier(FindProductSupplierRequest request)
        {
            return Execute<FindProductSupplierRequest, FindProductSupplierResponse>(c => c.FindProductSupplier(request), request);
        }

        public FindProductSupplierSummaryResponse FindProductSupplierSummary(FindProductSupplierSummaryRequest request)
        {
            return Execute<FindProductSupplierSummaryRequest, FindProductSupplierSummaryResponse>(c => c.FindProductSupplierSummary(request), request);
        }

        public FindCategoryResponse FindCategory(FindCategoryRequest request)
        {
            return Execute<FindCategoryRequest, FindCategoryResponse>(c => c.FindCategory(request), request);
        }

        public FindLocationResponse FindLocation(FindLocationRequest request)
        {
            return Execute<FindLocationRequest, FindLocationResponse>(c => c.FindLocation(request), request);
        }

        public AddProductItemResponse AddProductItem(AddProductItemRequest request)
        {
            return Execute<AddProductItemRequest, AddProductItemResponse>(c => c.AddProductItem(request), request);
        }

        public AddProductInventoryItemResponse AddProductInventoryItem(AddProductInventoryItemRequest request)
        {
            return Execute<AddProductInventoryItemRequest, AddProductInventoryItemResponse>(c => c.AddProductInventoryItem(request), request);
        }

        public AddProductKitsetItemResponse AddProductKitsetItem(AddProductKitsetItemRequest request)
        {
            return Execute<AddProductKitsetItemRequest, AddProductKitsetItemResponse>(c => c.AddProductKitsetItem(request), request);
        }

        public UpdateProductItemResponse UpdateProductItem(UpdateProductItemRequest request)
        {
            return Execute<UpdateProductItemRequest, UpdateProductItemResponse>(c => c.UpdateProductItem(request), request);
        }

        public UpdateProductInventoryResponse UpdateProductInventory(UpdateProductInventoryRequest request)
        {
            return Execute<UpdateProductInventoryRequest, UpdateProductInventoryResponse>(c => c.UpdateProductInventory(request), request);
        }

        public UpdateProductKitsetItemRespone UpdateProductKitsetItem(UpdateProductKitsetItemRequest request)
        {
            return Execute<UpdateProductKitsetItemRequest, UpdateProductKitsetItemRespone>(c => c.UpdateProductKitsetItem(request), request);
        }

        public DeleteProductItemResponse DeleteProductItem(DeleteProductItemRequest request)
        {
            return Execute<DeleteProductItemRequest, DeleteProductItemResponse>(c => c.DeleteProductItem(request), request);
        }

        public DeleteProductKitsetItemResponse DeleteProductKitsetItem(DeleteProductKitsetItemRequest request)
        {
            return Execute<DeleteProductKitsetItemRequest, DeleteProductKitsetItemResponse>(c => c.DeleteProductKitsetItem(request), request);
        }

        public AdjustStockResponse AdjustStock(AdjustStockRequest request)
        {
            return Execute<AdjustStockRequest, AdjustStockResponse>(c => c.AdjustStock(request), request);
        }

        public AddCategoryResponse AddCategory(AddCategoryRequest request)
        {
            return Execute<AddCategoryRequest, AddCategoryResponse>(c => c.AddCategory(request), request);
        }

        public UpdateCategoryResponse UpdateCategory(UpdateCategoryRequest request)
        {
            return Execute<UpdateCategoryRequest, UpdateCategoryResponse>(c => c.UpdateCategory(request), request);
        }

        public DeleteCategoryResponse DeleteCategory(DeleteCategoryRequest request)
        {
            return Execute<DeleteCategoryRequest, DeleteCategoryResponse>(c => c.DeleteCategory(request), request);
        }

        public AddLocationResponse AddLocation(AddLocationRequest request)
        {
            return Execute<AddLocationRequest, AddLocationResponse>(c => c.AddLocation(request), request);
        }

        public UpdateLocationResponse UpdateLocation(UpdateLocationRequest request)
        {
            return Execute<UpdateLocationRequest, UpdateLocationResponse>(c => c.UpdateLocation(request), request);
        }

        public DeleteLocationResponse DeleteLocation(DeleteLocationRequest request)
        {
            return Execute<DeleteLocationRequest, DeleteLocationResponse>(c => c.DeleteLocation(request), request);
        }

        public ConvertProductResponse ConvertProduct(ConvertProductRequest request)
        {
            return Execute<ConvertProductRequest, ConvertProductResponse>(c => c.ConvertProduct(request), request);
        }



        /// <summary>
        /// The price book methods leave Execute's type arguments to inference from the request and
        /// from the lambda's return type. This gives the same types as the explicit form used
        /// above.
        /// </summary>
        public FindProductPriceBookResponse FindProductPriceBook(FindProductPriceBookRequest request)
        {
            // The cast to IProductPriceBookService is checked at run time against the object
            // Execute supplies as c. If that object does not implement the interface,
            // InvalidCastException is thrown inside the lambda.
            return Execute(c =>  ((IProductPriceBookService)c).FindProductPriceBook(request), request);
        }

        public FindProductPriceBookSummaryResponse FindProductPriceBookSummary(FindProductPriceBookSummaryRequest request)
        {
            return Execute(c => ((IProductPriceBookService)c).FindProductPriceBookSummary(request), request);
        }

        public ImportProductPriceBookResponse ImportProduct(ImportProductPriceBookRequest request)
        {
            return Execute(c => ((IProductPriceBookService)c).ImportProduct(request), request);
        }

        public AssignCategoryToPriceBookResponse AssignCategoryToPriceBook(AssignCategoryToPriceBookRequest request)
        {
            // Same call shape as its neighbours, with the type arguments written out; inference
            // would choose the same two types.
            return Execute<AssignCategoryToPriceBookRequest, AssignCategoryToPriceBookResponse>(c => ((IProductPriceBookService)c).AssignCategoryToPriceBook(request), request);
        }

        public DeleteProductPriceBookResponse DeleteProductPriceBook(DeleteProductPriceBookRequest request)
        {
            // This call goes through IProductItemService, not IProductPriceBookService, so
            // DeleteProductPriceBook is declared on the item service contract even though it sits
            // among the price book methods.
            return Execute(c => ((IProductItemService)c).DeleteProductPriceBook(request), request);
        }
    }
}
