// automatically created by RightSketch on 17/11/2014 6:43:38 a.m., do not modify
using System;
using Qualetec.DorlaBex.Model;
using System.Xml.Serialization;

namespace Qualetec.DorlaBex.Domain.Collections
{
	[Serializable]
	public class UserCredentialCollection: DomainObjectCollection<IUserCredential>
	{
	}
}
