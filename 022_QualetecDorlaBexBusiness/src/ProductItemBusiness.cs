/*
 * Implements the product catalogue business operations: read operations that query repositories
 * and map records into response objects, and write operations for products, inventory records, kit
 * components, categories and locations. Each write entry point validates the request session,
 * opens a UnitOfWork, queues new, changed or removed domain objects through the Process, Create
 * and Get helpers, and commits once, so every registration made for one request is saved together.
 * Kit headers get their cost and sell prices from their components: whenever a kit's item list or
 * a component product changes, CalculateProductKitHeader recomputes the header from the items.
 * Product updates are pushed into kit items through UpdateRelatedProductItems. Inventory products
 * keep a companion inventory record that shares the product's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using ValroRen;
using ItemCategory = Qualetec.DorlaBex.Service.Common.DTO.ItemCategory;
using Location = Qualetec.DorlaBex.Service.Common.DTO.Location;
using ProductItem = Qualetec.DorlaBex.Service.Common.DTO.ProductItem;
using ProductKitItem = Qualetec.DorlaBex.Service.Common.DTO.ProductKitItem;
using ValidationHelper = Qualetec.Validation.ValidationHelper;
using AuditLog = Qualetec.DorlaBex.Service.Common.DTO.AuditLog;

namespace Qualetec.DorlaBex.Business
{
    /// <summary>
    /// Declares no fields and reaches every repository through Repositories on each call, so the
    /// only thing shared between the steps of one request is the UnitOfWork passed from method to
    /// method.
    /// </summary>
    public class ProductItemBusiness : IProductItemBusiness
    {
        #region Operations

        /// <summary>
        /// Loads all products and narrows them to the requested Ids only when that list is
        /// non-empty, so a null or empty ProductIds returns every product. Requested Ids that match
        /// nothing are simply missing from the result; no error is raised.
        /// </summary>
        FindProductItemResponse IProductItemBusiness.FindProductItem(FindProductItemRequest request)
        {

            var products = Repositories.ProductRepository.Find();


            if (request.ProductIds != null && request.ProductIds.Any())
            {
                products = products.Where(p => request.ProductIds.Contains(p.Id));
            }


            var result = new FindProductItemResponse
            {
                Products = products.Convert<IProductItem, ProductItem>().ToArray(),
                Success = true
            };



            return result;
        }

        FindProductInventoryResponse IProductItemBusiness.FindProductInventory(FindProductInventoryRequest request)
        {
            // The request and its filters go straight to the repository; only the records are
            // mapped to the response type, and the repository's total row count is not copied into
            // this response.
            QueryResult<ProductInventoryItem> data = Repositories.ProductRepository.FindProductInventory(request);

            var result = new FindProductInventoryResponse
                             {
                                 Products = data.Records.Convert<IProductInventoryItem, ProductInventoryItem>().ToArray(),
                                 Success = true
                             };

            return result;
        }

        FindProductKitItemResponse IProductItemBusiness.FindProductKitItem(FindProductKitItemRequest request)
        {
            // Kit items are mapped from the domain interface to the ProductKitItem response type
            // before returning; the total row count is not passed on.
            var result = Repositories.ProductKitsetRepository.FindProductItem(request);

            return new FindProductKitItemResponse
                             {
                                 KitItems = result.Records.Convert<IProductKitItem, ProductKitItem>().ToArray(),
                                 Success = true
                             };
        }

        FindProductSummaryResponse IProductItemBusiness.FindProductSummary(FindProductSummaryRequest request)
        {
            // Summary records are returned as the repository produced them, with no conversion
            // step, together with the repository's TotalRows.
            QueryResult<ProductItemSummary> result = Repositories.ProductRepository.FindProductItemSummary(request);
            return new FindProductSummaryResponse
                       {
                           Products = result.Records.ToArray(),
                           TotalRows = result.TotalRows,
                           Success = true
                       };
        }

        FindProductSupplierResponse IProductItemBusiness.FindProductSupplier(FindProductSupplierRequest request)
        {
            // Supplier records are returned without conversion, and unlike the summary queries no
            // TotalRows is set.
            QueryResult<IProductSupplier> result = Repositories.ProductRepository.FindProductSupplier(request);
            return new FindProductSupplierResponse
                       {
                           ProductSuppliers = result.Records.ToArray(),
                           Success = true
                       };
        }

        FindProductSupplierSummaryResponse IProductItemBusiness.FindProductSupplierSummary(FindProductSupplierSummaryRequest request)
        {
            QueryResult<ProductSupplierSummary> result = Repositories.ProductRepository.FindProductSupplierSummary(
                request);
            return new FindProductSupplierSummaryResponse
                       {
                           ProductSuppliers = result.Records.ToArray(),
                           Success = true
                       };
        }

        FindCategoryResponse IProductItemBusiness.FindCategory(FindCategoryRequest request)
        {
            // Categories go through ConvertCategories rather than the generic Convert, and the
            // repository's TotalRows is passed through.
            QueryResult<IItemCategory> result = Repositories.ItemCategoryRepository.FindCategory(request);
            return new FindCategoryResponse
                       {
                           Categories = result.Records.ConvertCategories().ToArray(),
                           TotalRows = result.TotalRows,
                           Success = true
                       };
        }

        FindLocationResponse IProductItemBusiness.FindLocation(FindLocationRequest request)
        {
            // Locations go through ConvertLocations, and TotalRows is passed through as with
            // categories.
            QueryResult<ILocation> result = Repositories.LocationRepository.FindLocation(request);
            return new FindLocationResponse
                       {
                           Locations = result.Records.ConvertLocations().ToArray(),
                           TotalRows = result.TotalRows,
                           Success = true
                       };
        }

        AddProductItemResponse IProductItemBusiness.AddProductItem(AddProductItemRequest request)
        {
            IApplicationSession session;
            // The session is validated before the unit of work opens, so an invalid session fails
            // before any repository work.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Every product registered here is saved only by the Commit below; an exception
                // thrown while processing means Commit is never reached for this unit of work.
                ProcessAddProductItem(request, uow);

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new AddProductItemResponse
                                   {
                                       Success = true
                                   };
                return response;
            }
        }

        AddProductInventoryItemResponse IProductItemBusiness.AddProductInventoryItem(AddProductInventoryItemRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Follows the AddProductItem pattern, but each request entry produces both a
                // product row and an inventory row.
                ProcessAddProductInventoryItem(request, uow);

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new AddProductInventoryItemResponse
                {
                    Success = true
                };
                return response;
            }
        }

        AddProductKitsetItemResponse IProductItemBusiness.AddProductKitsetItem(AddProductKitsetItemRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Adds components to a single kit; the kit header's prices are recomputed inside
                // the same unit of work, so they are committed together with the new items.
                ProcessAddProductKitsetItem(request, uow);

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new AddProductKitsetItemResponse
                {
                    Success = true
                };
                return response;
            }
        }

        UpdateProductItemResponse IProductItemBusiness.UpdateProductItem(UpdateProductItemRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Besides the listed products, this also queues changes to kit items that use them
                // and to those kits' headers.
                ProcessUpdateProductItem(request, uow);

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new UpdateProductItemResponse
                {
                    Success = true
                };
                return response;
            }
        }

        UpdateProductInventoryResponse IProductItemBusiness.UpdateProductInventory(UpdateProductInventoryRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Updates product rows and their inventory rows together, and then pushes the
                // product data into related kit items.
                ProcessUpdateProductInventory(request, uow);

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new UpdateProductInventoryResponse
                {
                    Success = true
                };
                return response;
            }
        }

        UpdateProductKitsetItemRespone IProductItemBusiness.UpdateProductKitsetItem(UpdateProductKitsetItemRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // All items in the request must belong to one kit header; the header is
                // recalculated after the items change.
                ProcessUpdateProductKitsetItem(request, uow);

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new UpdateProductKitsetItemRespone
                {
                    Success = true
                };
                return response;
            }
        }

        DeleteProductItemResponse IProductItemBusiness.DeleteProductItem(DeleteProductItemRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                IProductItemRepository repo = Repositories.ProductRepository;

                // The product is looked up by Id through the repository query; when the Id is
                // unknown, RecordNotFoundException is raised before anything is registered.
                IProductItem found = repo.FindProductItem(new FindProductItemRequest() 
                { ProductIds = new Guid[] { request.ProductId } }).Records.FirstOrDefault();

                if(found == null)
                {
                    throw new RecordNotFoundException("Product not found");
                }

                uow.RegisterRemoved(found, Repositories.ProductRepository);

                // Inventory products own a companion inventory record keyed by the product's Id,
                // so that record is queued for removal in the same unit of work; other product
                // types have no such record.
                if (found.ProductType == (int)TordeMex.ProductType.Inventory)
                {
                    var inventory = Repositories.ProductInventoryRepository.Find().FirstOrDefault(x => x.Id == found.Id);
                    uow.RegisterRemoved(inventory, Repositories.ProductInventoryRepository);
                }

                uow.Commit();

                return new DeleteProductItemResponse
                {
                    Success = true
                };
            }

        }

        DeleteProductKitsetItemResponse IProductItemBusiness.DeleteProductKitsetItem(DeleteProductKitsetItemRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                var repo = Repositories.ProductKitsetRepository;

                // Only the first requested Id is used to find the kit item and to prove it exists;
                // the remaining Ids are checked later against that kit's item list.
                var matchKitItem = repo.FindProductItem(new FindProductKitItemRequest()
                {
                    KitItemIds = new[] { request.KitsetItemIds.FirstOrDefault() }
                }).Records.FirstOrDefault();

                if (matchKitItem == null)
                {
                    throw new RecordNotFoundException("Kitset item not found");
                }

                // The kit header is the product whose Id equals the found item's KitsetHeaderId.
                var match = Repositories.ProductRepository.FindProductItem(new FindProductItemRequest()
                {
                    ProductIds = new[] { matchKitItem.KitsetHeaderId }
                }).Records.FirstOrDefault();

                // Every item of the kit is loaded so that the header can be recalculated from the
                // items that remain.
                var existingKitItems = Repositories.ProductKitsetRepository.FindProductItem(new FindProductKitItemRequest()
                {
                    KitsetHeaderId = match.Id

                }).Records.ToList();

                var repoKitsetItem = Repositories.ProductKitsetRepository;

                // Requested Ids that do not belong to this kit match nothing here and are ignored.
                var toRemove = existingKitItems.Where(i => request.KitsetItemIds.Contains(i.Id)).ToList();

                foreach (var item in toRemove)
                {
                    uow.RegisterRemoved(item, repoKitsetItem);
                    // Dropping the item from the in-memory list limits the later price totals to
                    // the surviving items. For example, items costing 5 with quantity 2 and 3 with
                    // quantity 1, with the second removed, leave a header UnitCost of 10.
                    existingKitItems.Remove(item);
                }


                    // Update all modified fields in Domain
                   CalculateProductKitHeader(match, existingKitItems, uow);
                
               

                // Commit all changes to DAL
                uow.Commit();


                //Create reponse
                return new DeleteProductKitsetItemResponse
                {
                    Success = true
                };
            }
        }

        AdjustStockResponse IProductItemBusiness.AdjustStock(AdjustStockRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            // Inventory records for all adjustment Ids are fetched in one query. Ids without an
            // inventory record drop out here, so they are neither audited nor changed.
            IEnumerable<IProductInventoryItem> listOfAdjustmentItems = Repositories.ProductInventoryRepository.FindProductItem(
                new FindProductInventoryRequest()
                {
                    // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                    ProductIds = request.StockAdjustments.Select(p => p.Id).ToArray()

                }).Records;


            // When nothing matched, no unit of work is opened and the response still reports
            // Success.
            if (listOfAdjustmentItems.Any())
            {
                using (var uow = new UnitOfWork(session))
                {
                    // The audit log business is resolved from ValroRen.ObjectFactory and is given
                    // this same unit of work, so the audit entries and the quantity changes commit
                    // together.
                    IAuditLogBusiness auditLogBusiness = ValroRen.ObjectFactory.Resolve<AuditLogBusiness>();

                    foreach (var product in listOfAdjustmentItems)
                    {
                        // The message embeds the new quantity and, when Remark has text, adds it
                        // as a prefix: remark Stocktake with quantity 12 gives "Stocktake:
                        // Inventory adjusted to 12", and a blank remark gives "Inventory adjusted
                        // to 12". If an Id appears twice in StockAdjustments, First always picks
                        // the earlier entry.
                        auditLogBusiness.AuditLog(AuditLog.CreateNewAuditLog(string.IsNullOrWhiteSpace(request.Remark) ?
                            String.Format("Inventory adjusted to {0}", request.StockAdjustments.First(s => s.Id.Equals(product.Id)).NewQuantity) :
                            String.Format("{0}: Inventory adjusted to {1}", request.Remark, request.StockAdjustments.First(s => s.Id.Equals(product.Id)).NewQuantity)
                            , (int)TordeMex.AuditLogType.Inventory, product.Id), uow);

                        // QoH is overwritten with the new quantity rather than changed by a
                        // difference; the other quantity fields, such as QtyAvailable, keep their
                        // loaded values.
                        product.QoH = request.StockAdjustments.First(s => s.Id.Equals(product.Id)).NewQuantity;
                        uow.RegisterChanged(product, Repositories.ProductInventoryRepository);
                    };


                    uow.Commit();
                }
            }

            return new AdjustStockResponse
            {
                Success = true
            };
        }

        AddCategoryResponse IProductItemBusiness.AddCategory(AddCategoryRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                IItemCategoryRepository repo = Repositories.ItemCategoryRepository;

                //Validate Request
                var validator = new Validators.CategoryValidator();

                foreach (var source in request.Categories)
                {
                    // Each category passes field validation and then CategoryValidator before it
                    // is queued. A failure throws out of the loop, Commit is never reached, and so
                    // the categories queued earlier are not committed.
                    ValidationHelper.EnsureFieldValid(source);
                    validator.Validate(source);
                    IItemCategory newCategory = CreateNewCategory(source);
                    uow.RegisterNew(newCategory, repo);
                }

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new AddCategoryResponse
                {
                    Success = true
                };
                return response;
            }
        }

        UpdateCategoryResponse IProductItemBusiness.UpdateCategory(UpdateCategoryRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                IItemCategoryRepository repo = Repositories.ItemCategoryRepository;

                //Validate Request
                var validator = new Validators.UpdateCategoryValidator();

                foreach (var source in request.Categories)
                {
                    ValidationHelper.EnsureFieldValid(source);
                    validator.Validate(source);
                    // The stored category is loaded by Id and overwritten from the request; an
                    // unknown Id throws RecordNotFoundException.
                    IItemCategory destination = GetCategoryToUpdate(source);
                    uow.RegisterChanged(destination, repo);
                }

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new UpdateCategoryResponse
                {
                    Success = true
                };
                return response;
            }
        }

        DeleteCategoryResponse IProductItemBusiness.DeleteCategory(DeleteCategoryRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                //Validate Request
                var validator = new Validators.DeleteCategoryValidator();
                // The delete validator receives a category that carries only the Id.
                validator.Validate(new ItemCategory() { Id = request.CategoryId });

                //Find Category
                var productItemToDelete = Repositories.ItemCategoryRepository.FindCategory(
                new FindCategoryRequest()
                {
                    CategoryId = request.CategoryId
                }).Records.FirstOrDefault();

                //Delete
                uow.RegisterRemoved(productItemToDelete, Repositories.ItemCategoryRepository);

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new DeleteCategoryResponse
                {
                    Success = true
                };
                return response;
            }
        }

        AddLocationResponse IProductItemBusiness.AddLocation(AddLocationRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                ILocationRepository repo = Repositories.LocationRepository;

                //Validate Request
                foreach (var source in request.Locations)
                {
                    // Locations get only field-level validation; no separate validator runs for
                    // them.
                    ValidationHelper.EnsureFieldValid(source);
                    ILocation newLocation = CreateNewLocation(source);
                    uow.RegisterNew(newLocation, repo);
                }

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new AddLocationResponse
                {
                    Success = true
                };
                return response;
            }
        }

        UpdateLocationResponse IProductItemBusiness.UpdateLocation(UpdateLocationRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                ILocationRepository repo = Repositories.LocationRepository;

                //Validate Request
                foreach (var source in request.Locations)
                {
                    ValidationHelper.EnsureFieldValid(source);
                    // The stored location is loaded by Id and overwritten from the request; an
                    // unknown Id throws RecordNotFoundException.
                    ILocation destination = GetLocationToUpdate(source);
                    uow.RegisterChanged(destination, repo);
                }

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new UpdateLocationResponse
                {
                    Success = true
                };
                return response;
            }
        }

        DeleteLocationResponse IProductItemBusiness.DeleteLocation(DeleteLocationRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                //Find Location
                var locationToDelete = Repositories.LocationRepository.FindLocation(
                new FindLocationRequest()
                {
                    LocationId = request.LocationId
                }).Records.FirstOrDefault();
                // A missing location raises RecordNotFoundException before anything is registered.
                if (locationToDelete == null)
                {
                    throw new RecordNotFoundException("Location not found");
                }
                //Delete
                uow.RegisterRemoved(locationToDelete, Repositories.LocationRepository);

                // Commit all changes to DAL
                uow.Commit();

                // Create response
                var response = new DeleteLocationResponse
                {
                    Success = true
                };
                return response;
            }
        }

        void IProductItemBusiness.ProcessAddProductItem(AddProductItemRequest request, UnitOfWork uow)
        {
            // Exposes the add logic through the interface with a unit of work supplied by the
            // caller. It never commits, so the caller must call Commit.
            ProcessAddProductItem(request, uow);
        }

        public ConvertProductResponse ConvertProduct(ConvertProductRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            // The target type must be specified, and the product Id must be non-empty, before any
            // lookup takes place.
            if (request.ConvertTo == TordeMex.ConvertProduct.Undefined)
            {
                throw new ArgumentException("Please specify where to convert to.");
            }

            if (request.ProductId == Guid.Empty)
            {
                throw new ArgumentException("ProductId");
            }

            var product = Repositories.ProductRepository.Find().FirstOrDefault(x => x.Id == request.ProductId);
            if (product == null)
            {
                throw new RecordNotFoundException("Product");
            }


            // Converting to the type the product already has returns Success false with a message
            // instead of throwing, and no unit of work is opened. Only these two pairs are
            // checked; a product of any other type goes on to the switch.
            if (product.ProductType == (int)TordeMex.ProductType.Inventory && request.ConvertTo == TordeMex.ConvertProduct.Inventory)
            {
                return new ConvertProductResponse()
                {
                    Success = false,
                    Message = "The product is already an inventory product."
                };
            }

            if (product.ProductType == (int)TordeMex.ProductType.NonInventory && request.ConvertTo == TordeMex.ConvertProduct.NonInventory)
            {
                return new ConvertProductResponse()
                {
                    Success = false,
                    Message = "The product is already a non inventory product."
                };
            }

            using (var uow = new UnitOfWork(session))
            {
                // A ConvertTo value other than Inventory or NonInventory matches no case, so
                // nothing is registered before Commit.
                switch (request.ConvertTo)
                {
                    case TordeMex.ConvertProduct.Inventory:
                        ConvertToInventory(product, uow);
                        break;
                    case TordeMex.ConvertProduct.NonInventory:
                        ConvertToNonInventory(product, uow);
                        break;
                }

                // Commit all changes to DAL
                uow.Commit();
            }

            //Create reponse
            return new ConvertProductResponse
            {
                Success = true
            };
        }

        public void ProcessUpdateProductItem(UpdateProductItemRequest request, UnitOfWork uow)
        {
            IProductItemRepository repo = Repositories.ProductRepository;

            var otherProducts = new List<ProductItem>();

            foreach (var source in request.Products)
            {
                ValidationHelper.EnsureFieldValid(source);
                // GetProductToUpdate overwrites every field from the request entry, so each entry
                // must carry the full product data, not just the changed fields.
                IProductItem destination = GetProductToUpdate(source);
                uow.RegisterChanged(destination, repo);

                // After the overwrite, ProductType holds the requested value. Products that are
                // not kits are collected so their data can be pushed into the kit items that use
                // them; kit products are not passed on.
                if (destination.ProductType != (int)TordeMex.ProductType.Kit)
                {
                    otherProducts.Add(source);
                }
            }


            //Update all related item (Kitset)
            if (otherProducts.Any())
            {
                // Updates every kit item that references these products and recalculates each
                // affected kit header, all within the same unit of work.
                UpdateRelatedProductItems(otherProducts, uow);
            }


        }

        public void ProcessUpdateProductInventory(UpdateProductInventoryRequest request, IUnitOfWork uow)
        {
            IProductItemRepository repo = Repositories.ProductRepository;
            IProductInventoryRepository repoInventory = Repositories.ProductInventoryRepository;

            var otherProducts = new List<ProductItem>();

            foreach (var source in request.Products)
            {
                ValidationHelper.EnsureFieldValid(source);
                // The same entry updates both the product row and its inventory row, and both are
                // looked up by the entry's Id; if either is missing, RecordNotFoundException is
                // raised.
                IProductItem destination = GetProductToUpdate(source);
                uow.RegisterChanged(destination, repo);

                IProductInventoryItem productInv = GetInventoryToUpdate(source);
                uow.RegisterChanged(productInv, repoInventory);

                if (destination.ProductType != (int)TordeMex.ProductType.Kit)
                {
                    otherProducts.Add(source);
                }
            }

            //Update all related item (Kitset)
            if (otherProducts.Any())
            {
                UpdateRelatedProductItems(otherProducts, uow);
            }
        }
        #endregion Operations

        #region Priavate Methods

        /// <summary>
        /// Creates and queues one new product per entry; nothing is committed here.
        /// </summary>
        public void ProcessAddProductItem(AddProductItemRequest request, UnitOfWork uow)
        {
            IProductItemRepository repo = Repositories.ProductRepository;
            foreach (ProductItem source in request.Products)
            {
                ValidationHelper.EnsureFieldValid(source);
                IProductItem newProduct = CreateNewProduct(source);
                uow.RegisterNew(newProduct, repo);
            }
        }

        /// <summary>
        /// The product row and the inventory row are both built from the same entry, so they share
        /// its Id, which is how the other methods find a product's inventory record.
        /// </summary>
        private void ProcessAddProductInventoryItem(AddProductInventoryItemRequest request, UnitOfWork uow)
        {
            IProductItemRepository repo = Repositories.ProductRepository;
            IProductInventoryRepository repoInventory = Repositories.ProductInventoryRepository;

            foreach (var source in request.Products)
            {
                ValidationHelper.EnsureFieldValid(source);

                IProductItem newProduct = CreateNewProduct(source);

                uow.RegisterNew(newProduct, repo);

                IProductInventoryItem newProductInventory = CreateNewInventory(source);

                uow.RegisterNew(newProductInventory, repoInventory);

            }

        }

        private void ProcessAddProductKitsetItem(AddProductKitsetItemRequest request, UnitOfWork uow)
        {
            var repo = Repositories.ProductKitsetRepository;
            var repoProduct = Repositories.ProductRepository;

            // An empty request adds nothing and returns before any lookup is made.
            var firstKitItem = request.KitItems.FirstOrDefault();
            if (firstKitItem == null)
            {
                return;
            }

            // The kit header is taken from the first item's KitsetHeaderId, and a missing header
            // raises RecordNotFoundException.
            var kitHeader = repoProduct.FindProductItem(new FindProductItemRequest()
            {
                ProductIds = new[] { firstKitItem.KitsetHeaderId }

            }).Records.FirstOrDefault();

            if (kitHeader == null)
            {
                throw new RecordNotFoundException("Product not found");
            }

            // Every item must name that same header; otherwise InvalidOperationException is thrown
            // before any item is queued.
            if (request.KitItems.Any(k => k.KitsetHeaderId != kitHeader.Id))
            {
                throw new InvalidOperationException("Mismatch ProductItemId");
            }

            // The existing items are loaded so that the header totals cover the old and new
            // components together.
            var existingKitItems = repo.FindProductItem(new FindProductKitItemRequest()
            {
                KitsetHeaderId = kitHeader.Id

            }).Records.ToList();

            foreach (var source in request.KitItems)
            {
                ValidationHelper.EnsureFieldValid(source);

                IProductKitItem newProductKitsetItem = CreateNewKitsetProduct(source);
                uow.RegisterNew(newProductKitsetItem, repo);

                // The new item is added to the in-memory list only, so the recalculation below
                // includes it before it is committed.
                existingKitItems.Add(newProductKitsetItem);
            }

            // For example, an existing item costing 4 with quantity 1 and a new item costing 3
            // with quantity 2 give a header UnitCost of 10.
            CalculateProductKitHeader(kitHeader, existingKitItems, uow);


        }

        /// <summary>
        /// Called directly for kit updates and by UpdateRelatedProductItems once per kit header;
        /// every item in one call must belong to the header named by the first item.
        /// </summary>
        private void ProcessUpdateProductKitsetItem(UpdateProductKitsetItemRequest request, IUnitOfWork uow)
        {
            var repo = Repositories.ProductKitsetRepository;
            var repoProduct = Repositories.ProductRepository;

            var kitHeader = repoProduct.FindProductItem(new FindProductItemRequest()
            {
                ProductIds = new[] { request.KitItems.FirstOrDefault().KitsetHeaderId }

            }).Records.FirstOrDefault();

            if (request.KitItems.Any(k => k.KitsetHeaderId != kitHeader.Id))
            {
                throw new InvalidOperationException("Mismatch KitsetHeaderId");
            }

            var existingKitItems = repo.FindProductItem(new FindProductKitItemRequest()
            {
                KitsetHeaderId = kitHeader.Id

            }).Records.ToList();

            foreach (var item in request.KitItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                // Request items are matched to the loaded kit items by Id, and
                // PrepareKitItemToUpdate throws when no match exists. Because the loaded object is
                // changed in place, existingKitItems already holds the new values when the header
                // is recalculated.
                IProductKitItem existing = existingKitItems.FirstOrDefault(i => i.Id == item.Id);

                PrepareKitItemToUpdate(item, existing);

                uow.RegisterChanged(existing, repo);
            }

            CalculateProductKitHeader(kitHeader, existingKitItems, uow);
        }

        private IProductItem CreateNewProduct(ProductItem source)
        {
            var destination = new Domain.DomainObjects.ProductItem();

            SetProduct(source, destination);

            // A blank code or the literal placeholder <<Generated>> is replaced by the
            // repository's next number; any other code is kept exactly as given.
            if (string.IsNullOrWhiteSpace(destination.ProductCode) || destination.ProductCode.Equals("<<Generated>>"))
            {
                destination.ProductCode = Repositories.ProductRepository.NextNumber();
            }



            return destination;
        }

        private IProductInventoryItem CreateNewInventory(ProductInventoryItem source)
        {
            var destination = new Domain.DomainObjects.ProductInventory();
            SetProductInventory(source, destination);
            return destination;
        }

        /// <summary>
        /// The domain kit item is filled both as a product and as a kit link, so it carries its own
        /// price fields, which CalculateProductKitHeader sums.
        /// </summary>
        private IProductKitItem CreateNewKitsetProduct(ProductKitItem source)
        {
            var destination = new Domain.DomainObjects.ProductKitItem();
            //set ProductItem values
            SetProduct(source, destination);
            //set KitSetProduct values
            SetKitSetProduct(source, destination);
            return destination;
        }

        private IProductItem GetProductToUpdate(ProductItem source)
        {

            IProductItemRepository repo = Repositories.ProductRepository;

            // Loads the stored product by the request Id and overwrites it in full; the loaded
            // instance itself is returned, ready to be registered as changed.
            IProductItem found = repo.FindProductItem(new FindProductItemRequest() { ProductIds = new[] { source.Id } }).Records.FirstOrDefault();
            if (found == null)
            {
                throw new RecordNotFoundException("Product could not be found");
            }
            SetProduct(source, found);
            return found;
        }

        private IProductInventoryItem GetInventoryToUpdate(ProductInventoryItem source)
        {

            // The inventory record is found with ProductId set to the entry's Id, relying on
            // product and inventory rows sharing that Id.
            IProductInventoryItem found = Repositories.ProductInventoryRepository.FindProductItem(new FindProductInventoryRequest() { ProductId = source.Id }).Records.FirstOrDefault();
            if (found == null)
            {
                throw new RecordNotFoundException("Product could not be found");
            }
            SetProductInventory(source, found);
            return found;
        }

        private void PrepareKitItemToUpdate(ProductKitItem source, IProductKitItem existing)
        {
            // Reached when a request item's Id is not among the kit's loaded items.
            if (existing == null)
            {
                throw new RecordNotFoundException("Product could not be found");
            }
            SetProduct(source, existing);
            SetKitSetProduct(source, existing);
        }

        /// <summary>
        /// Copies every product field, including Id and ProductType. A caller that must keep the
        /// destination's own Id or type has to save it first and restore it afterwards, as
        /// UpdateRelatedProductItems does.
        /// </summary>
        private void SetProduct(ProductItem source, IProductItem destination)
        {
            destination.Id = source.Id;
            destination.Barcode = source.Barcode;
            destination.BinLocation = source.BinLocation;
            destination.CategoryId = source.CategoryId;
            destination.DefaultSupplierId = source.DefaultSupplierId;
            destination.Discount = source.Discount;
            destination.IsDiscontinued = source.IsDiscontinued;
            destination.PartNumber = source.PartNumber;
            destination.PriceTypeId = source.PriceTypeId;
            destination.PricingTypePercentage = source.PricingTypePercentage;
            destination.ProductCode = source.ProductCode;
            destination.ProductDescription = source.ProductDescription;
            destination.UnitOfMeasure = source.UnitOfMeasure;
            destination.UnitCost = source.UnitCost;
            destination.UnitSell = source.UnitSell;
            destination.UnitSell2 = source.UnitSell2;
            destination.UnitSell3 = source.UnitSell3;
            destination.UnitSell4 = source.UnitSell4;
            destination.ProductWebsite = source.ProductWebsite;
            destination.ProductType = source.ProductType;
            destination.TaxType = source.TaxType;
            destination.CostingType = source.CostingType;
            destination.InternalType = source.InternalType;
        }

        /// <summary>
        /// QtyAvailable is copied as supplied; it is not derived from QoH and QtyAllocated.
        /// </summary>
        private void SetProductInventory(ProductInventoryItem source, IProductInventoryItem destination)
        {
            destination.Id = source.Id;
            destination.MinimumOrder = source.MinimumOrder;
            destination.MinimumReOrder = source.MinimumReOrder;
            destination.QoH = source.QoH;
            destination.QtyAllocated = source.QtyAllocated;
            destination.QtyAvailable = source.QtyAvailable;
        }

        private void SetKitSetProduct(ProductKitItem source, IProductKitItem destination)
        {
            // Sets only the kit link fields; the price and description fields are set by
            // SetProduct.
            destination.ProductItemId = source.ProductItemId;
            destination.KitsetHeaderId = source.KitsetHeaderId;
            destination.Quantity = source.Quantity;
        }

        private void CalculateProductKitHeader(IProductItem kitHeader, List<IProductKitItem> existingKitItems, IUnitOfWork uow)
        {

            // Each header price is the sum over the given items of that price times Quantity:
            // items with UnitCost 2.5 and quantity 4 plus 10 and quantity 1 give a UnitCost of 20.
            // An empty list sets every price to zero, and only these five price fields are
            // touched, so callers must pass the kit's complete current item list.
            kitHeader.UnitCost = existingKitItems.Sum(i => i.UnitCost * i.Quantity);
            kitHeader.UnitSell = existingKitItems.Sum(i => i.UnitSell * i.Quantity);
            kitHeader.UnitSell2 = existingKitItems.Sum(i => i.UnitSell2 * i.Quantity);
            kitHeader.UnitSell3 = existingKitItems.Sum(i => i.UnitSell3 * i.Quantity);
            kitHeader.UnitSell4 = existingKitItems.Sum(i => i.UnitSell4 * i.Quantity);

            uow.RegisterChanged(kitHeader, Repositories.ProductRepository);
        }

        private void UpdateRelatedProductItems(List<ProductItem> sourceRelatedItems, IUnitOfWork uow)
        {
            // Finds, in one query, the kit items whose component is one of the updated products.
            var toUpdate = Repositories.ProductKitsetRepository.FindProductItem(new FindProductKitItemRequest()
            { RelatedItemIds = sourceRelatedItems.Select(r => r.Id).ToArray() }).Records;

            var allKitsetItem = new List<ProductKitItem>();

            foreach (var source in sourceRelatedItems)
            {


                // Kit items with an empty KitsetHeaderId belong to no kit and are skipped.
                foreach (var product in toUpdate.Where(r => r.ProductItemId == source.Id && r.KitsetHeaderId !=Guid.Empty))
                {
                    var destination = product.ConvertProductKitItem();

                    // SetProduct copies the product's Id and type onto the kit item, so the kit
                    // item's own Id and ProductType are saved here and restored afterwards.
                    // Without this, the later lookup by Id in ProcessUpdateProductKitsetItem would
                    // not find the stored kit item.
                    var existingId = destination.Id;
                    var existingType = destination.ProductType;

                    SetProduct(source, destination);

                    destination.Id = existingId;
                    destination.ProductType = existingType;


                    allKitsetItem.Add(destination);
                }


            }

            // Grouping by header gives each call items from a single kit, which satisfies the
            // header mismatch check, and recalculates each affected header once. For example, a
            // product used in two kits leads to two calls.
            foreach (var group in allKitsetItem.GroupBy(ki => ki.KitsetHeaderId))
            {
                ProcessUpdateProductKitsetItem(new UpdateProductKitsetItemRequest()
                {
                    KitItems = group.ToArray()
                }, uow);
            }
        }

        private void ConvertToInventory(IProductItem product, IUnitOfWork uow)
        {
            // Changes the product's type and queues a new inventory record built from the product
            // through Helper.Convert; the record takes its Id from the converted object.
            product.ProductType = (int)TordeMex.ProductType.Inventory;

            uow.RegisterChanged(product, Repositories.ProductRepository);

            var productInventoryItem = Helper.Convert<ProductInventoryItem>(product);

            var destination = CreateNewInventory(productInventoryItem);

            uow.RegisterNew(destination, Repositories.ProductInventoryRepository);


        }

        private void ConvertToNonInventory(IProductItem product, IUnitOfWork uow)
        {
            product.ProductType = (int)TordeMex.ProductType.NonInventory;

            uow.RegisterChanged(product, Repositories.ProductRepository);

            // The companion inventory record is found by the product's Id and queued for removal
            // in the caller's unit of work, together with the type change.
            var destination = Repositories.ProductInventoryRepository.Find().FirstOrDefault(x => x.Id == product.Id);

            uow.RegisterRemoved(destination, Repositories.ProductInventoryRepository);

        }

        //Category
        private IItemCategory CreateNewCategory(ItemCategory source)
        {
            var destination = new Domain.DomainObjects.ItemCategory();
            SetCategory(source, destination);
            return destination;
        }

        private IItemCategory GetCategoryToUpdate(ItemCategory source)
        {

            // The stored category is loaded by Id; an unknown Id throws RecordNotFoundException
            // rather than creating a new category.
            IItemCategory found = Repositories.ItemCategoryRepository.FindCategory(
                new FindCategoryRequest() { CategoryId = source.Id }).Records.FirstOrDefault();
            if (found == null)
            {
                throw new RecordNotFoundException("Category could not be found");
            }
            SetCategory(source, found);
            return found;
        }

        private void SetCategory(ItemCategory source, IItemCategory destination)
        {
            // Only the Id and the name are copied; no other category fields are set.
            destination.Id = source.Id;
            destination.CategoryName = source.CategoryName;
        }

        //Location
        private ILocation CreateNewLocation(Location source)
        {
            var destination = new Domain.DomainObjects.Location();
            SetLocation(source, destination);
            return destination;
        }

        private ILocation GetLocationToUpdate(Location source)
        {

            // The stored location is loaded by Id; an unknown Id throws RecordNotFoundException
            // rather than creating a new location.
            ILocation found = Repositories.LocationRepository.FindLocation(
                new FindLocationRequest() { LocationId = source.Id }).Records.FirstOrDefault();
            if (found == null)
            {
                throw new RecordNotFoundException("Location could not be found");
            }
            SetLocation(source, found);
            return found;
        }

        private void SetLocation(Location source, ILocation destination)
        {
            destination.Id = source.Id;
            destination.LocationName = source.LocationName;
        }
        #endregion Priavate Methods

    }
}
