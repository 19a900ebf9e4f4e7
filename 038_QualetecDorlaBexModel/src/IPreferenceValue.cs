/*
 * Holds a value for the preference identified by PreferenceId; Value is typed object, so readers
 * have to cast it.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IPreferenceValue : IDomainObject
    {
        Guid PreferenceId { get; set; }
        string PreferenceDescription { get; set; }
        object Value { get; set; }
    }
}
