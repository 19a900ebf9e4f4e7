/*
 * Connects vehicle maintenance dates to the prevalence engine. The three Create*Command overrides
 * give the base repository the command object for insert, update and delete. Find serves reads
 * from the context's VehicleMaintenanceDates collection as an IQueryable.
 */
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class VehicleMaintenanceDateRepository : PrevalenceRepository<IVehicleMaintenanceDate>, IVehicleMaintenanceDateRepository
    {
        public VehicleMaintenanceDateRepository(PrevalenceEngine context) : base(context) { }

        protected override ICommand CreateInsertCommand(IVehicleMaintenanceDate obj)
        {
            return new AddVehicleMaintenanceDateCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IVehicleMaintenanceDate obj)
        {
            return new UpdateVehicleMaintenanceDateCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IVehicleMaintenanceDate obj)
        {
            return new DeleteVehicleMaintenanceDateCommand(obj);
        }

        public override System.Linq.IQueryable<IVehicleMaintenanceDate> Find()
        {
            return QualetecContext.VehicleMaintenanceDates.AsQueryable<IVehicleMaintenanceDate>();
        }
    }
}
