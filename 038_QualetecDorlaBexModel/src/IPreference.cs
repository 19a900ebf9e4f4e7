/*
 * Declares a preference with an optional PreferenceParentId Guid, plus a name, title, description
 * and int PreferenceType.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IPreference : IDomainObject
    {
        Guid? PreferenceParentId { get; set; }
        string Name { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        int PreferenceType { get; set; }
    }
}
