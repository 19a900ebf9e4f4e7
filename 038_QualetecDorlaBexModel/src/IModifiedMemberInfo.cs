/*
 * A read-only view of one changed member: its name, plus its current and original values typed as
 * object; unlike most model interfaces here, it does not extend IDomainObject.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IModifiedMemberInfo
    {
        string Member { get; }
        object CurrentValue { get; }
        object OriginalValue { get; }
    }
}
