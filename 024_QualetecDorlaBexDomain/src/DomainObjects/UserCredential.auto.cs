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
	/// A login record. UserName and Password changes go through the base Set with the property
	/// name, while the other setters assign their field directly. Audit hands the object to an
	/// IUserAuditor.
	/// </summary>
	[Serializable]
	public class UserCredential: DomainObject, IUserCredential, IAuditable
	{
		/// <summary>
		/// Binary serialization skips this field, so after a round trip it comes back as
		/// Guid.Empty. No property here exposes it.
		/// </summary>
		[NonSerialized]
		private Guid				_userId;
		private string				_userName;
		private string				_password;
		private bool				_isActive;
		private string				_firstName;
		private string				_lastName;
		private int					_userTypeId;
		private Guid?				_linkGuid;

										#region properties

		[StringLength(130)]
		public string FirstName
		{
			get { return _firstName; }
			set { _firstName = value; }
		}

		/// <summary>
		/// LastName is required and FirstName is not, though both allow at most 130 characters.
		/// </summary>
		[Required]
		[StringLength(130)]
		public string LastName
		{
			get { return _lastName; }
			set { _lastName = value; }
		}

		[Required]
		[StringLength(100)]
		public string UserName
		{
			get { return _userName; }
			set { Set(ref _userName, value, "UserName"); }
		}

		/// <summary>
		/// Validation rejects a value longer than 10 characters, and the setter passes the name
		/// "Password" to Set.
		/// </summary>
		[Required]
		[StringLength(10)]
		public string Password
		{
			get { return _password; }
			set { Set(ref _password, value, "Password"); }
		}

		public bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		public int UserTypeId
		{
			get { return _userTypeId; }
			set { _userTypeId = value; }
		}

		public Guid? LinkGuid
		{
			get { return _linkGuid; }
			set { _linkGuid = value; }
		}

								#endregion properties

		/// <summary>
		/// This is an explicit interface implementation, so it can only be called through an
		/// IAuditable reference. The auditor is resolved from ServiceBlock on each call and
		/// receives the row state, the modified members and the session unchanged.
		/// </summary>
		void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
		{
			ServiceBlock.Resolve<IUserAuditor>().Audit(this, state, modifiedMembers, session);
		}
	}
}
