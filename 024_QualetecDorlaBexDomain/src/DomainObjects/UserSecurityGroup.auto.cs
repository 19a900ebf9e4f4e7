// automatically created by RightSketch on 17/11/2014 6:43:36 a.m., do not modify
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
	[Serializable]
	public class UserSecurityGroup: DomainObject, IUserSecurityGroup
	{
		private Guid					_userId;
		/// <summary>
		/// UserSecurityGroup links one user Id to one security group Id. Neither Guid is nullable
		/// or marked Required, so Guid.Empty passes through this class unchecked.
		/// </summary>
		private Guid					_securityGroupId;

								#region properties

		public Guid UserId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		public Guid SecurityGroupId
		{
			get { return _securityGroupId; }
			set { _securityGroupId = value; }
		}

						#endregion properties
	}
}
