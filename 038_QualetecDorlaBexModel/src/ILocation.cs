/*
 * Declares a location that carries only a LocationName string.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface ILocation : IDomainObject
    {
        string LocationName { get; set; }
    }
}
