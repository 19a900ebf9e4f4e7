/*
 * Declares the vehicle maintenance date repository contract, exposing only an IQueryable over
 * IVehicleMaintenanceDate.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IVehicleMaintenanceDateRepository : IUnitOfWorkRepository
    {
        IQueryable<IVehicleMaintenanceDate> Find();
    }
}
