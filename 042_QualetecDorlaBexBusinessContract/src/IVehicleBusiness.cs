/*
 * Declares vehicle operations: finding vehicles, their summaries and name summaries, makes and
 * models, and vehicles due for service or warrant; adding, updating and deleting vehicles; adding
 * and updating makes and models; updating maintenance status; getting an NZTA vehicle; and
 * importing vehicles.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IVehicleBusiness
    {
        FindVehicleResponse FindVehicle(FindVehicleRequest request);
        FindVehicleSummaryResponse FindVehicleSummary(FindVehicleSummaryRequest request);
        FindVehicleNameSummaryResponse FindVehicleNameSummary(FindVehicleNameSummaryRequest request);
        FindVehicleMakeResponse FindVehicleMake(FindVehicleMakeRequest request);
        FindVehicleModelResponse FindVehicleModel(FindVehicleModelRequest request);
        FindVehicleDueForServiceResponse FindVehicleDueForService(FindVehicleDueForServiceRequest request);
        /// <summary>
        /// Uses the same request and response types as FindVehicleDueForService, so both queries
        /// share one criteria shape and one result shape.
        /// </summary>
        FindVehicleDueForServiceResponse FindVehicleDueForWarrant(FindVehicleDueForServiceRequest request);
        AddVehicleResponse AddVehicle(AddVehicleRequest request);
        UpdateVehicleResponse UpdateVehicle(UpdateVehicleRequest request);
        DeleteVehicleResponse DeleteVehicle(DeleteVehicleRequest request);
        AddVehicleModelResponse AddVehicleModel(AddVehicleModelRequest request);
        UpdateVehicleModelResponse UpdateVehicleModel(UpdateVehicleModelRequest request);
        AddVehicleMakeResponse AddVehicleMake(AddVehicleMakeRequest request);
        UpdateVehicleMakeResponse UpdateVehicleMake(UpdateVehicleMakeRequest request);
        UpdateVehicleMaintenanceResponse UpdateVehicleMaintenanceStatus(UpdateVehicleMaintenanceRequest request);
        GetNZTAVehicleResponse GetNZTAVehicle(GetNZTAVehicleRequest request);
        ImportVehicleResponse ImportVehicle(ImportVehicleRequest request);
    }
}
