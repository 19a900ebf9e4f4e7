/*
 * Declares the vehicle repository contract: an IQueryable over IVehicle, entity and summary
 * lookups, and two due-date lookups.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IVehicleRepository : IUnitOfWorkRepository
    {
        IQueryable<IVehicle> Find();
        QueryResult<IVehicle> FindVehicle(FindVehicleRequest request);
        QueryResult<VehicleSummary> FindVehicleSummary(FindVehicleSummaryRequest request);
        /// <summary>
        /// Name-only summary with its own VehicleNameSummary DTO and request type.
        /// </summary>
        QueryResult<VehicleNameSummary> FindVehicleNameSummary(FindVehicleNameSummaryRequest request);
        /// <summary>
        /// This and FindVehicleDueForWarrant take the same FindVehicleDueForServiceRequest and
        /// return VehicleDueSummary, differing only in which due date they report.
        /// </summary>
        QueryResult<VehicleDueSummary> FindVehicleDueForService(FindVehicleDueForServiceRequest request);
        QueryResult<VehicleDueSummary> FindVehicleDueForWarrant(FindVehicleDueForServiceRequest request);
    }
}
