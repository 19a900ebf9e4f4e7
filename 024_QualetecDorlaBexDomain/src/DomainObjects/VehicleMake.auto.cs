// automatically created by RightSketch on 17/11/2014 6:43:37 a.m., do not modify
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
	/// <summary>
	/// A vehicle make that holds only a name of up to 100 characters. VehicleModel and Vehicle
	/// refer to a make through MakeId.
	/// </summary>
	[Serializable]
	public class VehicleMake: DomainObject, IVehicleMake
	{
		private string						_make;

										#region properties

		[StringLength(100)]
		public string Make
		{
			get { return _make; }
			set { _make = value; }
		}

								#endregion properties
	}
}
