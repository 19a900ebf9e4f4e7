/*
 * Answers a product search against the in-memory prevalence system. Find builds a left-joined
 * projection of each product with its supplier, inventory, category and location. Execute narrows
 * that sequence by whichever request criteria are set, then counts, sorts and pages it. Execute
 * must assign QualetecSystem before calling Find, because Find reads its collections. The result
 * is a QueryResult holding the selected records and the filtered total.
 */
#region Namespaces

using System.Linq;
using System.Linq.Dynamic;
using System.Reflection;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

#endregion

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class ProductSummaryQuery : QueryCommand<ProductItemSummary>
    {
        /// <summary>
        /// Search criteria and optional paging, read on each Execute; each unset criterion leaves
        /// the results unfiltered by it.
        /// </summary>
        private FindProductSummaryRequest _request;

        public ProductSummaryQuery(FindProductSummaryRequest request)
            : base(null)
        {
            _request = request;
        }

        protected override IQueryable<ProductItemSummary> Find()
        {
            // Each join-into followed by DefaultIfEmpty is a left join, so a product with no
            // matching supplier, inventory, category or location row still appears with that
            // partner null; the null checks below turn those into empty text or zero.
            return (from p in QualetecSystem.ProductItems
                        join PS in QualetecSystem.Suppliers
                            on p.DefaultSupplierId.GetValueOrDefault() equals PS.Id into SUP
                        from PS in SUP.DefaultIfEmpty()
                        join PIT in QualetecSystem.ProductInventories
                            on p.Id equals PIT.Id into PP
                        from PIT in PP.DefaultIfEmpty()
                        join PSC in QualetecSystem.ItemCategories
                            on p.CategoryId equals (global::System.Guid?)PSC.Id into CAT
                        from PSC in CAT.DefaultIfEmpty()
                        join PSCL in QualetecSystem.Locations
                            on p.BinLocation equals (global::System.Guid?)PSCL.Id into CL
                        from PSCL in CL.DefaultIfEmpty()
                        select new ProductItemSummary
                        {
                            Category = PSC == null ? "" : PSC.CategoryName,
                            Description = p.ProductDescription,
                            Id = p.Id,
                            SupplierItemNumber = p.PartNumber,
                            ProductCode = p.ProductCode,
                            Location = PSCL == null ? "" : PSCL.LocationName,
                            QtyAvailable = PIT==null ?decimal.Zero: PIT.QoH - PIT.QtyAllocated,
                            MininumReOrder =PIT==null ? decimal.Zero : PIT.MinimumReOrder,
                            Supplier = PS ==null ?"": PS.CompanyName,
                            Unit = p.Unit,
                            UnitCost = p.UnitCost,
                            UnitSell = p.UnitSell,
                            UnitSell2 = p.UnitSell2,
                            UnitSell3 = p.UnitSell3,
                            UnitSell4 = p.UnitSell4,
                            ProductType=GetProductType(p.ProductType),
                            ProductTypeId =p.ProductType,
                            CategoryId = p.CategoryId
                        }).AsQueryable();
        }

        public override object Execute(object system)
        {
            // The system is set before Find runs because Find reads its collections; a system
            // object that is not a DorlaBexSystem leaves the field null.
            QualetecSystem = system as DorlaBexSystem;
            var records = Find();
            var paging = _request.Paging;

            int totalRows = 0;

            // An empty id list is treated like no list, so it does not filter out every row.
            if (_request.ProductIds != null && _request.ProductIds.Any())
            {
                records = records.Where(p => _request.ProductIds.Contains(p.Id));
            }

            if(!string.IsNullOrWhiteSpace(_request.SupplierItemNumber))
            {
                records = records.Where(p => p.SupplierItemNumber.Like(_request.SupplierItemNumber));
            }

            if (!string.IsNullOrWhiteSpace(_request.ProductCode))
            {
                records = records.Where(p => p.ProductCode.Like(_request.ProductCode));
            }

            if (!string.IsNullOrWhiteSpace(_request.Description))
            {
                records = records.Where(p => p.Description.Like(_request.Description));
            }

            if (!string.IsNullOrWhiteSpace(_request.Supplier))
            {
                records = records.Where(p => p.Supplier.Like(_request.Supplier));
            }

            if (_request.ProductTypeIds !=null && _request.ProductTypeIds.Any())
            {
                records = records.Where(p => _request.ProductTypeIds.Contains(p.ProductTypeId));
            }

            if (_request.CategoryId.HasValue)
            {
                records =records.Where(p => p.CategoryId == _request.CategoryId.Value);
            }

            if (paging != null)
            {
                // The total is counted after filtering but before Skip and Take, so with 35
                // matches and Skip 20, Take 10 the caller gets rows 21 to 30 and TotalRows 35;
                // without paging TotalRows stays 0.
                totalRows = records.Count();
                // Sorting is applied only when every name in OrderBy is a property of
                // ProductItemSummary, so an unknown column leaves the order unchanged instead of
                // reaching the dynamic OrderBy.
                if (!string.IsNullOrWhiteSpace(paging.OrderBy) && IsSortableProperty(paging.OrderBy))
                {
                    // Builds a Dynamic LINQ ordering string such as "ProductCode desc".
                    records = records.OrderBy(string.Format("{0} {1}",paging.OrderBy,(paging.Descending?"desc":"asc")));
                }
                records = records.Skip(paging.Skip).Take(paging.Take);
            }

            return new QueryResult<ProductItemSummary> { Records = records, TotalRows = totalRows };
        }

        private static bool IsSortableProperty(string orderBy)
        {
            // Splits a comma list and trims each name; the lookup ignores case, so "productcode"
            // passes.
            return orderBy.Split(',').All(name => typeof(ProductItemSummary).GetProperty(name.Trim(),
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null);
        }

        private string GetProductType(int productTypeId)
        {
            // Any int converts to the enum, and a value the enum does not define prints as its
            // number through ToString.
            var type = (TordeMex.ProductType)productTypeId;
            if (type == TordeMex.ProductType.NonInventory)
            {
                return "Non Inventory";
            }

            return type.ToString();

        }
    }
}
