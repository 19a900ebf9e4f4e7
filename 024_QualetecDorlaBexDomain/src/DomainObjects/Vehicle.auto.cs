// automatically created by RightSketch on 17/11/2014 6:43:36 a.m., do not modify
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;
using Qualetec.Auditor.Contract;
using System.Data;
using Qualetec.ServiceFactory;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
	/// <summary>
	/// A vehicle record. Identity, ownership, WOF and mileage setters go through the base Set with
	/// the property name, and the rest assign their field directly. Audit hands the object to an
	/// IVehicleAuditor.
	/// </summary>
	[Serializable]
	public class Vehicle: DomainObject, IVehicle, IAuditable
	{
		/// <summary>
		/// _licensePlate backs RegistrationNo, and _ownerId backs ClientId. The names passed to Set
		/// are the property names, not the field names.
		/// </summary>
		private string									_licensePlate;
		private Guid									_makeId;
		private Guid									_modelId;
		private string									_vin;
		private int?									_color;
		private int?									_vehicleType;
		/// <summary>
		/// FuelType is the only non-nullable int code, so an unset value reads as 0. The other
		/// codes read as null.
		/// </summary>
		private int										_fuelType;
		private Guid									_ownerId;
		private int?									_year;
		private string									_chassisNo;
		private string									_engineNo;
		private string									_wofNo;
		private DateTime?								_wofIssuedDate;
		/// <summary>
		/// The next service date and the next warrant date are not binary-serialized, so both come
		/// back as null after a round trip.
		/// </summary>
		[NonSerialized]
		private DateTime?								_nextServiceDate;
		[NonSerialized]
		private DateTime?								_nextWarrantDate;
		private int										_mileAge;
		private bool									_clientOwnVehicle;
		private bool									_discontinued;
		/// <summary>
		/// The getter returns the stored array itself, so changes made to its bytes show up here
		/// without going through the setter.
		/// </summary>
		private byte[]									_picture;
		/// <summary>
		/// This field backs the TransmissionType property.
		/// </summary>
		private int?									_transamissionType;
		private int?									_combustionSystem;
		private int?									_steeringSystem;
		private bool									_airCond;

									#region properties

		/// <summary>
		/// A value is required, and validation allows at most 100 characters.
		/// </summary>
		[Required]
		[StringLength(100)]
		public string RegistrationNo
		{
			get { return _licensePlate; }
			set { Set(ref _licensePlate, value, "RegistrationNo"); }
		}

		[Required]
		public Guid MakeId
		{
			get { return _makeId; }
			set { Set(ref _makeId, value, "MakeId"); }
		}

		public Guid ModelId
		{
			get { return _modelId; }
			set { Set(ref _modelId, value, "ModelId"); }
		}

		[StringLength(100)]
		public string VinNo
		{
			get { return _vin; }
			set { _vin = value; }
		}

		public int? Color
		{
			get { return _color; }
			set { _color = value; }
		}

		public byte[] Picture
		{
			get { return _picture; }
			set { _picture = value; }
		}

		public int? VehicleType
		{
			get { return _vehicleType; }
			set { _vehicleType = value; }
		}

		public Guid ClientId
		{
			get { return _ownerId; }
			set { Set(ref _ownerId, value, "ClientId"); }
		}

		/// <summary>
		/// Year is a nullable int here, whereas VehicleModel.Year is a nullable DateTime.
		/// </summary>
		public int? Year
		{
			get { return _year; }
			set { _year = value; }
		}

		[StringLength(100)]
		public string ChassisNo
		{
			get { return _chassisNo; }
			set { _chassisNo = value; }
		}

		[StringLength(100)]
		public string EngineNo
		{
			get { return _engineNo; }
			set { _engineNo = value; }
		}

		public int FuelType
		{
			get { return _fuelType; }
			set { _fuelType = value; }
		}

		[StringLength(100)]
		public string WofNo
		{
			get { return _wofNo; }
			set { Set(ref _wofNo, value, "WofNo"); }
		}

		public DateTime? WofIssuedDate
		{
			get { return _wofIssuedDate; }
			set { Set(ref _wofIssuedDate, value, "WofIssuedDate"); }
		}

		public DateTime? NextServiceDate
		{
			get { return _nextServiceDate; }
			set { _nextServiceDate = value; }
		}

		public DateTime? NextWarrantDate
		{
			get { return _nextWarrantDate; }
			set { _nextWarrantDate = value; }
		}

		/// <summary>
		/// Mileage is stored as an int, and assignments go through Set.
		/// </summary>
		public int Mileage
		{
			get { return _mileAge; }
			set { Set(ref _mileAge, value, "Mileage"); }
		}

		public int? TransmissionType
		{
			get { return _transamissionType; }
			set { _transamissionType = value; }
		}

		public int? CombustionSystem
		{
			get { return _combustionSystem; }
			set { _combustionSystem = value; }
		}

		public int? SteeringSystem
		{
			get { return _steeringSystem; }
			set { _steeringSystem = value; }
		}

		public bool AirCond
		{
			get { return _airCond; }
			set { _airCond = value; }
		}

		public bool ClientOwnVehicle
		{
			get { return _clientOwnVehicle; }
			set { _clientOwnVehicle = value; }
		}

		public bool Discontinued
		{
			get { return _discontinued; }
			set { Set(ref _discontinued, value, "Discontinued"); }
		}

								#endregion properties

		/// <summary>
		/// This is an explicit interface implementation that resolves IVehicleAuditor on each call
		/// and forwards all arguments to it.
		/// </summary>
		void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
		{
			ServiceBlock.Resolve<IVehicleAuditor>().Audit(this, state, modifiedMembers, session);
		}
	}
}
