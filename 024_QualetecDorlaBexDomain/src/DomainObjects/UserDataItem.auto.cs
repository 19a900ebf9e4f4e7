// automatically created by RightSketch on 17/11/2014 6:43:36 a.m., do not modify
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
	/// <summary>
	/// An item record whose setters all assign fields directly. No DataAnnotations limits are
	/// declared on any property.
	/// </summary>
	[Serializable]
	public class UserDataItem: DomainObject, IUserDataItem
	{
		private string					_userDataItemCode;
		private string					_description;
		private Guid?					_supplierId;
		/// <summary>
		/// This field is exposed through a property spelled QuantiyOnHand, and any binding by name
		/// has to use that spelling.
		/// </summary>
		private decimal?				_quantityOnHand;
		private string					_uoM;
		/// <summary>
		/// CostPricingType and CostPricingPercentage are both nullable and stored independently.
		/// This class enforces no relation between them or with UnitCost and UnitTrade.
		/// </summary>
		private int?					_costPricingType;
		private decimal?				_costPricingPercentage;
		/// <summary>
		/// UnitTrade and UnitCost are never derived from each other here, and either can be null on
		/// its own.
		/// </summary>
		private decimal?				_unitTrade;
		private decimal?				_unitCost;
		/// <summary>
		/// The three bool flags default to false on a new object.
		/// </summary>
		private bool					_isLabour;
		private Guid?					_categoryId;
		private bool					_inventoried;
		private bool					_allowDiscount;

									#region properties

		public string UserDataItemCode
		{
			get { return _userDataItemCode; }
			set { _userDataItemCode = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public Guid? SupplierId
		{
			get { return _supplierId; }
			set { _supplierId = value; }
		}

		public decimal? QuantiyOnHand
		{
			get { return _quantityOnHand; }
			set { _quantityOnHand = value; }
		}

		public string UoM
		{
			get { return _uoM; }
			set { _uoM = value; }
		}

		public int? CostPricingType
		{
			get { return _costPricingType; }
			set { _costPricingType = value; }
		}

		public decimal? CostPricingPercentage
		{
			get { return _costPricingPercentage; }
			set { _costPricingPercentage = value; }
		}

		public decimal? UnitTrade
		{
			get { return _unitTrade; }
			set { _unitTrade = value; }
		}

		public decimal? UnitCost
		{
			get { return _unitCost; }
			set { _unitCost = value; }
		}

		public bool IsLabour
		{
			get { return _isLabour; }
			set { _isLabour = value; }
		}

		public Guid? CategoryId
		{
			get { return _categoryId; }
			set { _categoryId = value; }
		}

		public bool Inventoried
		{
			get { return _inventoried; }
			set { _inventoried = value; }
		}

		public bool AllowDiscount
		{
			get { return _allowDiscount; }
			set { _allowDiscount = value; }
		}

								#endregion properties
	}
}
