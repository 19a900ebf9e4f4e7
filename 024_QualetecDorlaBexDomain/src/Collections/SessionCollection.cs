/*
 * Serializable collection of IApplicationSession items, despite the shorter name
 * SessionCollection.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.Collections
{
    [Serializable]
    public class SessionCollection : DomainObjectCollection<IApplicationSession>
    {}
}
