/*
 * Declares a vehicle make that holds only its Make name string.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IVehicleMake : IDomainObject
    {
        string Make { get; set; }
    }
}
