/*
 * Records one changed property as its name with its current and original values, all set once by
 * the constructor because the setters are private. Values are held as object, so value types
 * arrive boxed.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    public class ModifiedMemberInfo : IModifiedMemberInfo
    {
        public ModifiedMemberInfo(string propertyName, Object currentValue, Object originalValue)
        {
            Member = propertyName;
            CurrentValue = currentValue;
            OriginalValue = originalValue;
        }

        public object CurrentValue
        {
            get; private set;
        }

        public string Member
        {
            get; private set;
        }

        public object OriginalValue
        {
            get; private set;
        }
    }
}
