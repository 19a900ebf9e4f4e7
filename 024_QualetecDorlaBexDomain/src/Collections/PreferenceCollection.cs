/*
 * Serializable collection of IPreference items with no members of its own.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.Collections
{
    [Serializable]
    public class PreferenceCollection : DomainObjectCollection<IPreference>
    {}
}
