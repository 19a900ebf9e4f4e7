/*
 * Declares the WCF contract for vehicle records and their makes and models. The find operations
 * cover vehicles, summaries, name summaries, makes and models, plus GetNZTAVehicle. The write
 * operations add, update and delete vehicles, add and update makes and models, and run
 * ImportVehicle. Every operation takes one request object and returns its own response type, both
 * from the Common namespaces. A new operation therefore needs a request class, a response class
 * and an OperationContract attribute here.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IVehicleService
    {
        [OperationContract]
        FindVehicleResponse FindVehicle(FindVehicleRequest request);

        [OperationContract]
        GetNZTAVehicleResponse GetNZTAVehicle(GetNZTAVehicleRequest request);

        [OperationContract]
        FindVehicleSummaryResponse FindVehicleSummary(FindVehicleSummaryRequest request);

        [OperationContract]
        FindVehicleNameSummaryResponse FindVehicleNameSummary(FindVehicleNameSummaryRequest request);

        [OperationContract]
        FindVehicleMakeResponse FindVehicleMake(FindVehicleMakeRequest request);

        [OperationContract]
        FindVehicleModelResponse FindVehicleModel(FindVehicleModelRequest request);

        [OperationContract]
        AddVehicleResponse AddVehicle(AddVehicleRequest request);

        [OperationContract]
        UpdateVehicleResponse UpdateVehicle(UpdateVehicleRequest request);

        [OperationContract]
        DeleteVehicleResponse DeleteVehicle(DeleteVehicleRequest request);

        /// <summary>
        /// Makes and models can be added and updated through this contract, but it has no delete
        /// operation for either.
        /// </summary>
        [OperationContract]
        AddVehicleModelResponse AddVehicleModel(AddVehicleModelRequest request);

        [OperationContract]
        UpdateVehicleModelResponse UpdateVehicleModel(UpdateVehicleModelRequest request);

        [OperationContract]
        AddVehicleMakeResponse AddVehicleMake(AddVehicleMakeRequest request);

        [OperationContract]
        UpdateVehicleMakeResponse UpdateVehicleMake(UpdateVehicleMakeRequest request);

        [OperationContract]
        ImportVehicleResponse ImportVehicle(ImportVehicleRequest request);
    }
}
