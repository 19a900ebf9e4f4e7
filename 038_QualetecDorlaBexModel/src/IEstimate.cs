/*
 * Declares an estimate type that adds no members beyond those of IDomainObject.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IEstimate : IDomainObject
    {
    }
}
