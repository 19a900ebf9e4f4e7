/*
 * Stores supplier price book entries. Insert and delete map to command classes, and update throws
 * NotSupportedException. Find exposes ProductPriceBooks, while AsSummary builds a flattened read
 * model that joins each price book to its supplier, an optional matching product item, and that
 * item's optional category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class ProductPriceBookRepository : PrevalenceRepository<IProductPriceBook>, IProductPriceBookRepository
    {


        public ProductPriceBookRepository(PrevalenceEngine context) : base(context)
        {
        }

        /// <summary>
        /// Builds the summary from three joins: an inner join to suppliers, then a left join to
        /// product items, then a left join to item categories.
        /// </summary>
        public IQueryable<ProductPriceBookSummary> AsSummary()
        {
            // Price books whose SupplierId matches no supplier are dropped. A product item matches
            // when PartNumber equals ProductCode, DefaultSupplierId (null read as Guid.Empty)
            // equals SupplierId, and InternalType equals 1. A price book with two such items
            // yields two rows. One with none yields a row with CategoryId Guid.Empty. The category
            // key is compared as a nullable Guid; when no category matches, Category is "" and
            // CategoryId is null.
            var productPriceBooks = (from pb in this.QualetecContext.ProductPriceBooks
                                     join sup in this.QualetecContext.Suppliers on pb.SupplierId equals sup.Id
                                     select new { pb, sup }).GroupJoin(this.QualetecContext.ProductItems,
                                            a => new { ProductCode = a.pb.ProductCode, SupplierId = a.pb.SupplierId, defaultProduct = 1 },
                                            userProduct => new { ProductCode = userProduct.PartNumber, SupplierId = userProduct.DefaultSupplierId.GetValueOrDefault(), defaultProduct = userProduct.InternalType },
                                            (a, JoinedPriceBookProduct) => new { a, JoinedPriceBookProduct }).SelectMany(
                                                a => a.JoinedPriceBookProduct.DefaultIfEmpty(), (a, userProduct) => new { PriceBook = a.a.pb, Supplier = a.a.sup, CategoryId = userProduct == null ? Guid.Empty : userProduct.CategoryId }).GroupJoin(this.QualetecContext.ItemCategories, productPriceBooks => productPriceBooks.CategoryId, category => new Guid?(category.Id),
                                                (productPriceBooks, JoinedwithCategory) => new { productPriceBooks, JoinedwithCategory }).SelectMany(
                                                a => a.JoinedwithCategory.DefaultIfEmpty(), (a, category) => new ProductPriceBookSummary
                                                {
                                                    Id = a.productPriceBooks.PriceBook.Id,
                                                    SupplierName = a.productPriceBooks.Supplier.CompanyName,
                                                    SupplierId = a.productPriceBooks.Supplier.Id,
                                                    ProductCode = a.productPriceBooks.PriceBook.ProductCode,
                                                    ProductDescription = a.productPriceBooks.PriceBook.ProductDescription,
                                                    UnitDescription = a.productPriceBooks.PriceBook.UnitDescription,
                                                    UnitCost = a.productPriceBooks.PriceBook.UnitCost,
                                                    UnitSell = a.productPriceBooks.PriceBook.UnitSell,
                                                    Category = category == null ? "" : category.CategoryName,
                                                    CategoryId = category == null ? new Guid?() : category.Id
                                                });
            // The joins run as LINQ to Objects over the in-memory collections each time the result
            // is enumerated.
            return productPriceBooks.AsQueryable();
        }

        #region IProductPriceBookRepository Members

        protected override ICommand CreateInsertCommand(IProductPriceBook obj)
        {
            return new AddProductPriceBookCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IProductPriceBook obj)
        {
            // Updating a price book entry is rejected.
            throw new NotSupportedException();
        }

        protected override ICommand CreateDeleteCommand(IProductPriceBook obj)
        {
            return new DeleteProductPriceBookCommand(obj);
        }

        public override IQueryable<IProductPriceBook> Find()
        {
            return this.QualetecContext.ProductPriceBooks.AsQueryable();
        }



        #endregion
    }



}
