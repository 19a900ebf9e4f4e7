/*
 * Serializable collection typed to the IVehicle interface rather than a concrete class, with an
 * empty body.
 */
using System;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;

namespace Qualetec.DorlaBex.Domain.Collections
{
    [Serializable]
    public class VehicleCollection : DomainObjectCollection<IVehicle>
    {}
}
