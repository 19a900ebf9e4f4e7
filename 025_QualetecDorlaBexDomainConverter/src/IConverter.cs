/*
 * Defines a one-way contract that maps a source value to a destination value.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    public interface IConverter<TSource, TDestination>
    {
        TDestination Convert(TSource source);
    }
}
