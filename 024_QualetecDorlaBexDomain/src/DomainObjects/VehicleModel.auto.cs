// automatically created by RightSketch on 17/11/2014 6:43:36 a.m., do not modify
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
	/// <summary>
	/// A model row, tied to its make through MakeId. Year is a nullable DateTime rather than an
	/// int, and Model and Engine allow up to 100 characters each.
	/// </summary>
	[Serializable]
	public class VehicleModel: DomainObject, IVehicleModel
	{
		private Guid					_makeId;
		private DateTime?				_year;
		private string					_model;
		private string					_engine;

									#region properties

		/// <summary>
		/// MakeId is not nullable, so an unset value reads as Guid.Empty.
		/// </summary>
		public Guid MakeId
		{
			get { return _makeId; }
			set { _makeId = value; }
		}

		public DateTime? Year
		{
			get { return _year; }
			set { _year = value; }
		}

		[StringLength(100)]
		public string Model
		{
			get { return _model; }
			set { _model = value; }
		}

		[StringLength(100)]
		public string Engine
		{
			get { return _engine; }
			set { _engine = value; }
		}

								#endregion properties
	}
}
