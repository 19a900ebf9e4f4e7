/*
 * Serves product price book operations through explicit interface methods: finding rows, importing
 * rows for a supplier, linking rows to categories through product items, and deleting rows. Write
 * operations validate the request's session, register changes on a UnitOfWork built from that
 * session, and commit at the end. A price book row is tied to a product item by matching the
 * item's default supplier, its part number against the row's product code, and an internal type of
 * PriceBook. New items go through ProductItemBusiness.ProcessAddProductItem on the same unit of
 * work, so they are committed with everything else.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using ValroRen;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Business
{
    public class ProductPriceBookBusiness : IProductPriceBookBusiness
    {
        #region IProductPriceBookBusiness Members

        /// <summary>
        /// A null or empty ProductIds returns every price book row; otherwise only rows whose Id is
        /// in the list are converted to DTOs.
        /// </summary>
        FindProductPriceBookResponse IProductPriceBookBusiness.FindProductPriceBook(FindProductPriceBookRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);

            var query = Repositories.ProductPriceBook.Find();
            if (request.ProductIds != null && request.ProductIds.Any())
                query = query.Where(q => request.ProductIds.Contains(q.Id));

            var response = new FindProductPriceBookResponse
            {
                Success = true,
                Products = query.Convert<IProductPriceBook, DTO.ProductPriceBook>().ToArray()
            };
            return response;
        }

        FindProductPriceBookSummaryResponse IProductPriceBookBusiness.FindProductPriceBookSummary(
            FindProductPriceBookSummaryRequest request)
        {
            // Filters combine with AND, and each text filter is a case-insensitive substring match
            // because both sides are lowercased.
            var query = Repositories.ProductPriceBook.AsSummary();
            if (request.CategoryId.HasValue)
                query = query.Where(p => p.CategoryId == request.CategoryId);
            if (!string.IsNullOrWhiteSpace(request.ProductCode))
                query = query.Where(p => p.ProductCode.ToLower().Contains(request.ProductCode.ToLower()));
            if (!string.IsNullOrWhiteSpace(request.ProductDescription))
                query = query.Where(p => p.ProductDescription.ToLower().Contains(request.ProductDescription.ToLower()));
            if (!string.IsNullOrWhiteSpace(request.Supplier))
                query = query.Where(p => p.SupplierName.ToLower().Contains(request.Supplier.ToLower()));

            // TotalRows stays 0 when no paging is given. With paging it is counted before
            // Skip/Take, so 45 matches with Skip 20 and Take 20 return 20 rows and TotalRows 45.
            var totalRows = 0;
            if (request.Paging != null)
            {
                var paging = request.Paging;
                totalRows = query.Count();
                query = query.Skip(paging.Skip).Take(paging.Take);
            }

            var response = new FindProductPriceBookSummaryResponse
                           {
                               Success = true,
                               Products = query.ToArray(),
                               TotalRows = totalRows
                           };
            return response;
        }

        ImportProductPriceBookResponse IProductPriceBookBusiness.ImportProduct(ImportProductPriceBookRequest request)
        {
            IApplicationSession applicationSession = null;
            SessionHelper.ValidateSession(request, out applicationSession);

            using (var uow = new UnitOfWork(applicationSession))
            {
                // The supplier's old rows are removed and committed in their own Commit before any
                // imported row is registered.
                if (request.UpdateBeforeImport)
                {
                    RemoveAllExistingPricebook(request.SupplierId, uow);
                    uow.Commit();
                }
                ProcessImportProduct(request, uow);
                uow.Commit();

                var response = new ImportProductPriceBookResponse { Success = true };
                return response;
            }
        }

        AssignCategoryToPriceBookResponse IProductPriceBookBusiness.AssignCategoryToPriceBook(AssignCategoryToPriceBookRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);
            // At least one id is required; the exception message is the property name.
            if (request.PriceBookIds == null || !request.PriceBookIds.Any())
                throw new InvalidOperationException("PriceBookIds");

            var query = Repositories.ProductPriceBook.Find().Where(p => request.PriceBookIds.Contains(p.Id));
            // A CategoryId that matches no category leaves productCategory null, which selects the
            // unassign branch below.
            var productCategory = Repositories.ItemCategoryRepository.Find().FirstOrDefault(c => c.Id == request.CategoryId);
            using (var uow = new UnitOfWork(applicationSession))
            {
                // Outcomes by case: no linked item and a category creates an item; a linked item
                // and no category unassigns it; both reassigns the category; neither does nothing.
                foreach (var priceBook in query)
                {
                    // Looks up the linked item separately for each price book row, using the same
                    // supplier, part number and internal-type key that AssignCategoryToPriceBook
                    // writes.
                    var userProduct =
                        Repositories.ProductRepository.Find()
                                    .FirstOrDefault(p => p.DefaultSupplierId.GetValueOrDefault() == priceBook.SupplierId && p.PartNumber == priceBook.ProductCode && p.InternalType == (int)TordeMex.InternalProductType.PriceBook);
                    if (userProduct == null && productCategory != null)
                    {
                        AssignCategoryToPriceBook(productCategory, priceBook, uow);
                    }
                    else if (userProduct != null && productCategory == null)
                    {
                        UnAssignCategoryFromPriceBook(priceBook, userProduct, uow);
                    }
                    else if (userProduct != null)
                    {
                        ReAssignCategoryToPriceBook(productCategory, userProduct, uow);
                    }

                }
                uow.Commit();

                var response = new AssignCategoryToPriceBookResponse { Success = true};
                return response;
            }
        }

        DeleteProductPriceBookResponse IProductPriceBookBusiness.DeleteProductPriceBook(DeleteProductPriceBookRequest request)
        {
            IApplicationSession applicationSession;
            SessionHelper.ValidateSession(request, out applicationSession);
            using (var uow = new UnitOfWork(applicationSession))
            {
                // Only rows whose Id is listed are removed; ids with no row are ignored.
                foreach (var priceBook in Repositories.ProductPriceBook.Find().Where(p => request.ProductPriceBookIds.Contains(p.Id)))
                {
                    uow.RegisterRemoved(priceBook, Repositories.ProductPriceBook);
                }
                uow.Commit();

                var response = new DeleteProductPriceBookResponse {Success = true};
                return response;
            }
        }

        #endregion

        /// <summary>
        /// Imported rows are only registered here; the caller commits them.
        /// </summary>
        private void ProcessImportProduct(ImportProductPriceBookRequest request, UnitOfWork uow)
        {
            foreach (var product in request.Products.Convert<DTO.ProductPriceBook, ProductPriceBook>().ToList())
            {
                // A zero cost falls back to the sell price, so cost 0 and sell 12.50 is stored as
                // cost 12.50.
                if (product.UnitCost == decimal.Zero)
                {
                    product.UnitCost = product.UnitSell;
                }
                uow.RegisterNew(product, Repositories.ProductPriceBook);
            }
        }

        private void RemoveAllExistingPricebook(Guid supplierId, UnitOfWork uow)
        {
            // Restricts removal to the given supplier's rows, leaving other suppliers' price books
            // in place.
            var pbQry = Repositories.ProductPriceBook.Find().Where(p => p.SupplierId.Equals(supplierId));
            foreach (var priceBook in pbQry)
            {
                uow.RegisterRemoved(priceBook, Repositories.ProductPriceBook);
            }
        }

        private void AssignCategoryToPriceBook(IItemCategory productCategory, IProductPriceBook priceBook, UnitOfWork uow)
        {
            var newProduct = DTO.ProductItem.CreateNew();
            newProduct.ProductCode = "<<Generated>>";
            // Part number and supplier are the key the lookup in AssignCategoryToPriceBook uses to
            // find this item again.
            newProduct.PartNumber = priceBook.ProductCode;
            newProduct.DefaultSupplierId = priceBook.SupplierId;
            newProduct.ProductDescription = priceBook.ProductDescription;
            // Same zero-cost rule as the import: a row with cost 0 takes its sell price as the
            // item's cost.
            if (priceBook.UnitCost == decimal.Zero)
            {
                newProduct.UnitCost = priceBook.UnitSell;
            }
            else
            {
                newProduct.UnitCost = priceBook.UnitCost;
            }
            newProduct.UnitSell = priceBook.UnitSell;
            // All four sell price levels receive the single sell price from the price book row.
            newProduct.UnitSell2 = priceBook.UnitSell;
            newProduct.UnitSell3 = priceBook.UnitSell;
            newProduct.UnitSell4 = priceBook.UnitSell;
            newProduct.CostingType = 1;
            newProduct.PriceTypeId = 3;
            newProduct.CategoryId = productCategory.Id;
            newProduct.ProductType = 2;
            newProduct.TaxType = 0;
            // The PriceBook internal type is what makes the lookup in AssignCategoryToPriceBook
            // treat this item as linked.
            newProduct.InternalType = (int)TordeMex.InternalProductType.PriceBook;
            if (!string.IsNullOrWhiteSpace(priceBook.UnitDescription))
            {
                // Picks the first entry of custom list type 6 whose description contains the unit
                // description, ignoring case. When nothing matches, UnitOfMeasure is not set.
                var codeType = Repositories.CustomList.Find()
                    .Where(cl => cl.CustomListTypeId == 6 && cl.Description.ToLower().Contains(priceBook.UnitDescription.ToLower())).FirstOrDefault();
                if (codeType != null)
                {
                    newProduct.UnitOfMeasure = codeType.CustomListId;
                }
            }
            
            IProductItemBusiness businessInstance = ObjectFactory.Resolve<ProductItemBusiness>();
            var addRequest = new AddProductItemRequest
                             {
                                 Products = new DTO.ProductItem[] {newProduct}
                             };
            // Passing the caller's unit of work means the new item is saved by the caller's
            // Commit, not here.
            businessInstance.ProcessAddProductItem(addRequest, uow);
        }

        private void ReAssignCategoryToPriceBook(IItemCategory productCategory, IProductItem userProduct, UnitOfWork uow)
        {
            // InternalType stays PriceBook, so the item remains linked to its price book row.
            userProduct.CategoryId = productCategory.Id;
            uow.RegisterChanged(userProduct, Repositories.ProductRepository);
        }

        private void UnAssignCategoryFromPriceBook(IProductPriceBook priceBook, IProductItem userProduct, UnitOfWork uow)
        {
            // Switching InternalType to ProductItem detaches the item from its price book row. A
            // later category assignment for that row therefore finds no linked item and creates a
            // new one.
            userProduct.CategoryId = null;
            userProduct.InternalType = (int)TordeMex.InternalProductType.ProductItem;
            uow.RegisterChanged(userProduct, Repositories.ProductRepository);
        }
    }
}
