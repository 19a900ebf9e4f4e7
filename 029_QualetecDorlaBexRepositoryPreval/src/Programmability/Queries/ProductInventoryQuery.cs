/*
 * Builds a filtered, optionally paged list of product inventory records from the prevalence system
 * by combining stock quantities from inventory entries with catalogue details from the product
 * item sharing the same Id. Execute binds the system, builds the joined query through Find,
 * narrows it by the request's product filters, then counts and pages it when paging is given.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
	using System.Linq;
	using System.Linq.Dynamic;

	using Qualetec.DorlaBex.Domain;
	using Qualetec.DorlaBex.Domain.Collections;
	using Qualetec.DorlaBex.Service.Common.DTO;
	using Qualetec.DorlaBex.Service.Common.Request;

	public class ProductInventoryQuery : QueryCommand<ProductInventoryItem>
	{
		#region Fields

		private FindProductInventoryRequest _request;

		#endregion

		#region Public Constructors

		public ProductInventoryQuery(FindProductInventoryRequest request)
			: base(null)
		{
			_request = request;
		}

		#endregion

		#region Overrides of QueryCommand

		protected override IQueryable<ProductInventoryItem> Find()
		{
			// The group join, DefaultIfEmpty and non-null check together keep only inventory
			// entries with a matching product item, like an inner join; QtyAvailable is derived,
			// so QoH 10 with 3 allocated gives 7.
			var query = from pi in QualetecSystem.ProductInventories
						join p in QualetecSystem.ProductItems on pi.Id equals p.Id into PI
						from pinv in PI.DefaultIfEmpty()
						where pinv != null
						select new ProductInventoryItem()
							{
								Id = pinv.Id,
								Barcode = pinv.Barcode,
								BinLocation = pinv.BinLocation,
								CategoryId = pinv.CategoryId,
								DefaultSupplierId = pinv.DefaultSupplierId,
								Discount = pinv.Discount,
								IsDiscontinued = pinv.IsDiscontinued,
								MinimumOrder = pi.MinimumOrder,
								MinimumReOrder = pi.MinimumReOrder,
								PartNumber = pinv.PartNumber,
								PriceTypeId = pinv.PriceTypeId,
								PricingTypePercentage = pinv.PricingTypePercentage,
								ProductCode = pinv.ProductCode,
								ProductDescription = pinv.ProductDescription,
								ProductType = pinv.ProductType,
								ProductWebsite = pinv.ProductWebsite,
								QoH = pi.QoH,
								QtyAllocated = pi.QtyAllocated,
								QtyOnOrder = pi.QtyOnOrder,
								QtyAvailable = (pi.QoH - pi.QtyAllocated),
								TaxType = pinv.TaxType,
								UnitOfMeasure = pinv.UnitOfMeasure,
								UnitCost = pinv.UnitCost,
								UnitSell = pinv.UnitSell,
								UnitSell2 = pinv.UnitSell2,
								UnitSell3 = pinv.UnitSell3,
								UnitSell4 = pinv.UnitSell4,
								CostingType = pinv.CostingType
							};

			return query.AsQueryable();
		}

		#endregion

		#region Overrides of PrevalenceCommand

		public override object Execute(object system)
		{
			// Find reads QualetecSystem, so it must be set first; any argument that is not a
			// DorlaBexSystem leaves it null.
			this.QualetecSystem = system as DorlaBexSystem;

			var query = this.Find();
			Paging paging = this._request.Paging;
			var totalRows = 0;

			if (this._request.ProductId != System.Guid.Empty)
			{
				query = query.Where(p => p.Id == _request.ProductId);
			}

			// When both a single ProductId and a ProductIds list are set, both filters apply, so
			// only an id meeting both remains.
			if (_request.ProductIds != null && _request.ProductIds.Any())
			{

				query = query.Where(p => _request.ProductIds.Contains(p.Id));
			}

			if (paging != null)
			{
				// Counting before Skip and Take makes TotalRows the full filtered count; without
				// paging TotalRows stays 0.
				totalRows = query.Count();
				query = query.Skip(paging.Skip).Take(paging.Take);
			}

			return new QueryResult<ProductInventoryItem> { Records = query, TotalRows = totalRows };
		}

		#endregion
	}
}
