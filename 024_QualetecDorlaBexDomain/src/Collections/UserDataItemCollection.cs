/*
 * Serializable DomainObjectCollection of IUserDataItem items with no added members.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.Collections
{
    [Serializable]
    public class UserDataItemCollection : DomainObjectCollection<IUserDataItem>
    {}
}
