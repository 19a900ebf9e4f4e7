/*
 * Declares a vehicle model linked to its make by MakeId, with an optional year, a model name and
 * engine text.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IVehicleModel : IDomainObject
    {
        Guid MakeId { get; set; }
        DateTime? Year { get; set; }
        string Model { get; set; }
        string Engine { get; set; }
    }
}
