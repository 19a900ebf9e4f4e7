/*
 * Handles vehicle records and their makes, models and maintenance due dates. Lookups read straight
 * from the static Repositories loader and wrap the records in a successful response. Writes
 * validate the session, open one UnitOfWork, register new, changed or removed domain objects, and
 * commit once at the end. Adding or updating vehicles first resolves free-text make, model and
 * customer names into ids, creating any missing records in the same unit of work, and then keeps
 * the SERVICE and WARRANT maintenance rows in line with the vehicle's dates. The NZTA lookup and
 * the bulk import reuse the public AddVehicleMake, AddVehicleModel and AddVehicle methods, and
 * each of those calls commits its own unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.Validation;
using Qualetec.QualetecOnline.Api;
using Qualetec.QualetecOnline.Api.V1;
using Qualetec.QualetecOnline.Api.V1.Models;
using UserCredential = Qualetec.QualetecOnline.Api.V1.Models.UserCredential;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Repository;
using CustomListType = TordeMex.CustomListType;

namespace Qualetec.DorlaBex.Business
{   
    /// <summary>
    /// Implements IVehicleBusiness. The class holds no instance state: every method reaches data
    /// through the static Repositories accessors, so one instance can serve any number of calls.
    /// </summary>
    public class VehicleBusiness : IVehicleBusiness
    {
        /// <summary>
        /// Does not check the session. It passes the request filter to the repository and maps the
        /// matching domain records to DTOs with the ConvertVehicle extension; Success is set to
        /// true whenever no exception is thrown.
        /// </summary>
        public FindVehicleResponse FindVehicle(FindVehicleRequest request)
        {
            var queryResult = Qualetec.DorlaBex.Repository.Loader.Repositories.VehicleRepository.FindVehicle(request);
            var response = new FindVehicleResponse { Success = true, Vehicles = queryResult.Records.ConvertVehicle().ToArray() };
            return response;
        }

        /// <summary>
        /// Unlike FindVehicle, the summary records are returned exactly as the repository yields
        /// them, together with the repository's TotalRows count for paging.
        /// </summary>
        public FindVehicleSummaryResponse FindVehicleSummary(FindVehicleSummaryRequest request)
        {
            var queryResult = Qualetec.DorlaBex.Repository.Loader.Repositories.VehicleRepository.FindVehicleSummary(request);
            var response = new FindVehicleSummaryResponse { Success = true, TotalRows = queryResult.TotalRows, Vehicles = queryResult.Records.ToArray() };
            return response;
        }

        /// <summary>
        /// Returns only the vehicle-name records from the repository, with no conversion and no
        /// session check.
        /// </summary>
        public FindVehicleNameSummaryResponse FindVehicleNameSummary(FindVehicleNameSummaryRequest request)
        {
            var queryResult = Qualetec.DorlaBex.Repository.Loader.Repositories.VehicleRepository.FindVehicleNameSummary(request);
            var response = new FindVehicleNameSummaryResponse { Success = true, VehicleNames = queryResult.Records.ToArray() };
            return response;
        }

        public FindVehicleMakeResponse FindVehicleMake(FindVehicleMakeRequest request)
        {
            // Each record is projected into a new VehicleMake DTO that carries only Id and Make.
            var queryResult = Qualetec.DorlaBex.Repository.Loader.Repositories.VehicleMakeRepository.FindVehicleMake(request);
            var response = new FindVehicleMakeResponse
            {
                Success = true,
                VehicleMakes = queryResult.Records.Select(vm => new VehicleMake { Id = vm.Id, Make = vm.Make }).ToArray()
            };
            return response;
        }

        public FindVehicleModelResponse FindVehicleModel(FindVehicleModelRequest request)
        {
            var queryResult = Qualetec.DorlaBex.Repository.Loader.Repositories.VehicleModelRepository.FindVehicleModel(request);
            // Only Engine, Id, MakeId, Model and Year are copied from each repository record into
            // the DTO.
            var response = new FindVehicleModelResponse { Success = true,
            VehicleModels = queryResult.Records.Select(vm=>new VehicleModel {  
            Engine = vm.Engine, Id = vm.Id, MakeId = vm.MakeId, Model = vm.Model, Year = vm.Year }).ToArray() };
            return response;
        }


        public FindVehicleDueForServiceResponse FindVehicleDueForService(FindVehicleDueForServiceRequest request)
        {
            var queryResult = Qualetec.DorlaBex.Repository.Loader.Repositories.VehicleRepository.FindVehicleDueForService(request);
            // Helper.Convert is called with the same type as source and destination, so the
            // repository's due summaries are copied into the response array one to one.
            var response = new FindVehicleDueForServiceResponse { Success = true, 
                Vehicles =Service.Common.Helper.Convert<VehicleDueSummary,VehicleDueSummary>(queryResult.Records).ToArray() };
            return response;
        }

        /// <summary>
        /// Mirrors FindVehicleDueForService and shares its request and response types; only the
        /// repository query differs, selecting vehicles whose warrant, not service, is due.
        /// </summary>
        public FindVehicleDueForServiceResponse FindVehicleDueForWarrant(FindVehicleDueForServiceRequest request)
        {
            var queryResult = Qualetec.DorlaBex.Repository.Loader.Repositories.VehicleRepository.FindVehicleDueForWarrant(request);
            var response = new FindVehicleDueForServiceResponse
            {
                Success = true,
                Vehicles = Service.Common.Helper.Convert<VehicleDueSummary, VehicleDueSummary>(queryResult.Records).ToArray()
            };
            return response;
        }

        /// <summary>
        /// Every vehicle in the request goes through one pipeline inside a single unit of work:
        /// resolve names to ids, validate, register the new domain vehicle, then create or update
        /// its maintenance rows. Commit runs only after the whole loop has finished, so an
        /// exception on any vehicle stops the commit for all of them.
        /// </summary>
        public AddVehicleResponse AddVehicle(AddVehicleRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request,out userSession);

            using (var uow = new UnitOfWork(userSession))
            {
                var vehicleRepository = Repositories.VehicleRepository;
                var vehicleValidator = new VehicleValidator();
                var addedVehicles = new List<IVehicle>();
                foreach (var vehicle in request.Vehicles)
                {
                    // This must run before validation. It fills MakeId, ModelId and ClientId from
                    // the request-level Make, Model and CustomerName when those ids are empty, and
                    // can register new make, model and customer records in the same unit of work.
                    PreprocessVehicleRequest(request.Make, request.Model, request.CustomerName, vehicle, uow);
                    // Field-level checks come first, then the VehicleValidator rules, both on the
                    // DTO after preprocessing.
                    ValidationHelper.EnsureFieldValid(vehicle);
                    vehicleValidator.Validate(vehicle);
                    var veh = CreateNewVehicle(vehicle);
                    uow.RegisterNew(veh, vehicleRepository);
                    // The lookup is keyed on the DTO's Id, which CreateNewVehicle copied onto the
                    // domain vehicle. For a vehicle that is new, it finds no existing rows, so
                    // SERVICE and WARRANT rows are created whenever either next date is set.
                    SetupVehicleMaintenanceDate(vehicle, uow);
                    addedVehicles.Add(veh);
                }
                uow.Commit();

                // The response is built from the domain objects that were registered in this call,
                // not from a fresh read after commit.
                var response = new AddVehicleResponse { Success = true, AddedVehicles = addedVehicles.ConvertVehicle().ToArray() };
                return response;
            }
        }
        /// <summary>
        /// Uses the same pipeline as AddVehicle. The difference is that each vehicle is loaded from
        /// the repository and overwritten from the DTO; GetVehicleToUpdate throws if the id does
        /// not exist, and that stops the commit for the whole batch.
        /// </summary>
        public UpdateVehicleResponse UpdateVehicle(UpdateVehicleRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request, out userSession);

            using (var uow = new UnitOfWork(userSession))
            {
                var vehicleRepository = Repositories.VehicleRepository;
                var vehicleValidator = new VehicleValidator();
                var updatedVehicles = new List<IVehicle>();
                foreach (var vehicle in request.Vehicles)
                {
                    PreprocessVehicleRequest(request.Make, request.Model, request.CustomerName, vehicle, uow);
                    ValidationHelper.EnsureFieldValid(vehicle);
                    vehicleValidator.Validate(vehicle);
                    var veh = GetVehicleToUpdate(vehicle);
                    uow.RegisterChanged(veh, vehicleRepository);
                    SetupVehicleMaintenanceDate(vehicle, uow);
                    updatedVehicles.Add(veh);
                }
                uow.Commit();

                var response = new UpdateVehicleResponse { Success = true, UpdatedVehicles = updatedVehicles.ConvertVehicle().ToArray() };
                return response;
            }
        }

        /// <summary>
        /// Raises ArgumentException when the id is unknown. If the vehicle is referenced by any
        /// quote, work order or invoice, it returns Success = false and commits nothing. Otherwise
        /// the vehicle and all of its maintenance rows are removed in one commit.
        /// </summary>
        public DeleteVehicleResponse DeleteVehicle(DeleteVehicleRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request, out userSession);

            using (var uow = new UnitOfWork(userSession))
            {
                var vehicle = Repositories.VehicleRepository.FindVehicle(new FindVehicleRequest { VehicleId = request.VehicleId })
                    .Records.FirstOrDefault();
                if (vehicle == null)
                {
                    throw new ArgumentException("Record not found");
                }

                if (!IsOkToDeleteVehicle(request.VehicleId))
                {
                    return new DeleteVehicleResponse { Message = "Vehicle cannot be deleted as this vehicle has one or more transactions. Alternatively make this vehicle as discontinued", Success = false };
                }

                // The vehicle removal and its maintenance-row removals are both registered before
                // the single Commit, so they are stored together.
                uow.RegisterRemoved(vehicle, Repositories.VehicleRepository);
                DeleteVehicleMaintenanceDate(request.VehicleId, uow);
                uow.Commit();
                var response = new DeleteVehicleResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// Only field-level validation is applied; there is no model validator here. Each DTO keeps
        /// its own Id through CreateNewVehicleModel, so a caller that built the DTO with CreateNew
        /// can use model.Id once this returns, as ImportVehicle does.
        /// </summary>
        public AddVehicleModelResponse AddVehicleModel(AddVehicleModelRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request, out userSession);

            using (var uow = new UnitOfWork(userSession))
            {
                var vehicleRepository = Repositories.VehicleModelRepository;
                foreach (var vehicle in request.VehicleModels)
                {
                    ValidationHelper.EnsureFieldValid(vehicle);
                    var veh = CreateNewVehicleModel(vehicle);
                    uow.RegisterNew(veh, vehicleRepository);
                }
                uow.Commit();

                // The response reports success only and echoes none of the added records.
                var response = new AddVehicleModelResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// Each model is loaded by id and overwritten from the DTO. GetVehicleModelToUpdate throws
        /// when an id is missing, and that stops the commit for the whole batch.
        /// </summary>
        public UpdateVehicleModelResponse UpdateVehicleModel(UpdateVehicleModelRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request, out userSession);

            using (var uow = new UnitOfWork(userSession))
            {
                var vehicleRepository = Repositories.VehicleModelRepository;
                foreach (var vehicle in request.VehicleModels)
                {
                    ValidationHelper.EnsureFieldValid(vehicle);
                    var veh = GetVehicleModelToUpdate(vehicle);
                    uow.RegisterChanged(veh, vehicleRepository);
                }
                uow.Commit();

                var response = new UpdateVehicleModelResponse { Success = true };
                return response;
            }
        }



        /// <summary>
        /// Like AddVehicleModel, the DTO Id is carried onto the domain make, so ImportVehicle and
        /// UpdateLocalDataForUnavailableRelatedVehicle can read make.Id after this call returns.
        /// </summary>
        public AddVehicleMakeResponse AddVehicleMake(AddVehicleMakeRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request, out userSession);

            using (var uow = new UnitOfWork(userSession))
            {
                var vehicleRepository = Repositories.VehicleMakeRepository;
                foreach (var vehicle in request.VehicleMakes)
                {
                    ValidationHelper.EnsureFieldValid(vehicle);
                    var veh = CreateNewVehicleMake(vehicle);
                    uow.RegisterNew(veh, vehicleRepository);
                }
                uow.Commit();

                var response = new AddVehicleMakeResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// Each make is loaded by id and overwritten from the DTO; a missing id throws before
        /// Commit runs.
        /// </summary>
        public UpdateVehicleMakeResponse UpdateVehicleMake(UpdateVehicleMakeRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request, out userSession);

            using (var uow = new UnitOfWork(userSession))
            {
                var vehicleRepository = Repositories.VehicleMakeRepository;
                foreach (var vehicle in request.VehicleMakes)
                {
                    ValidationHelper.EnsureFieldValid(vehicle);
                    var veh = GetVehicleMakeToUpdate(vehicle);
                    uow.RegisterChanged(veh, vehicleRepository);
                }
                uow.Commit();

                var response = new UpdateVehicleMakeResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// Sets the Sent flag on the maintenance rows of the given vehicles, all in one commit.
        /// </summary>
        public UpdateVehicleMaintenanceResponse UpdateVehicleMaintenanceStatus(UpdateVehicleMaintenanceRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request, out userSession);

            using (var uow = new UnitOfWork(userSession))
            {
                // A MaintenanceType of 1 selects SERVICE rows and any other value selects WARRANT
                // rows. For example, type 2 with IsSent true marks the WARRANT rows of every
                // listed vehicle as sent.
                var serviceType = request.MaintenanceType == 1 ? "SERVICE" : "WARRANT";
                // The description is compared after ToUpper, so a stored "Service" or "service"
                // also matches.
                var vehicles = Repositories.VehicleMaintenance.Find().Where(vm => request.VehicleIds.Contains(vm.VehicleId)
                                                    && vm.Description.ToUpper().Equals(serviceType));

                var repo = Repositories.VehicleMaintenance;
                foreach (var v in vehicles)
                {
                    v.Sent = request.IsSent;
                    uow.RegisterChanged(v, repo);
                }

                uow.Commit();
                var response = new UpdateVehicleMaintenanceResponse { Success = true };
            return response;
            }
        }

        /// <summary>
        /// Does not validate a session itself. The AddVehicleMake and AddVehicleModel calls made
        /// further down do validate one, using request.SessionId, whenever a make or model has to
        /// be added locally.
        /// </summary>
        public GetNZTAVehicleResponse GetNZTAVehicle(GetNZTAVehicleRequest request)
        {
            if (string.IsNullOrWhiteSpace(request.Plate))
            {
                throw new ArgumentNullException("plate");
            }

            // The settings come from the values of the first preference of type NZTAService. The
            // descriptions enablenzta, enablenztacache and nztaapikey are matched after
            // lowercasing, and each Value is cast or converted directly.
            var nztaPreference = Repositories.PreferenceRepository.Find().Where(p => p.PreferenceType == (int)PreferenceType.NZTAService)
                .FirstOrDefault();
            var preferenceValues = Repositories.PreferenceValueRepository.Find().Where(p => p.PreferenceId == nztaPreference.Id);
            var enablenzta = (bool)preferenceValues.FirstOrDefault(p => p.PreferenceDescription.ToLower().Equals("enablenzta")).Value;
            var enableCache = (bool)preferenceValues.FirstOrDefault(p => p.PreferenceDescription.ToLower().Equals("enablenztacache")).Value;
            var key = preferenceValues.FirstOrDefault(p => p.PreferenceDescription.ToLower().Equals("nztaapikey")).Value.ToString();

            // All three settings are read before this check, so the preference lookups run even
            // when the service is turned off. A disabled service returns Success = false and never
            // calls the API.
            if (!enablenzta)
            {
                return new GetNZTAVehicleResponse
                {
                    Success = false,
                    Message = "Access to NZTA vehicle is not enabled.",
                };
            }

            var service = GetApiCredential(key);

            // The configured API key becomes both the service credential and the Key field of the
            // request; enableCache sets the request's Cache field to "1" or "0".
            var apiRequest = GetNZTARequest(request, service, enableCache);
            // Execute may return null. Both UpdateLocalDataForUnavailableRelatedVehicle and the
            // response below handle that case.
            var rootVehicle = new QualetecApiService(service).Vehicles.Get(apiRequest).Execute();

            //update the local db
            UpdateLocalDataForUnavailableRelatedVehicle(rootVehicle, request);

            // ConvertNZTAVehicle runs after the local data update, so its make and model name
            // lookups can find records that were just added. A null API result gives Success =
            // true with a null Vehicle.
            var response = new GetNZTAVehicleResponse
            {
                Success = true,
                Vehicle = rootVehicle == null ? null : ConvertNZTAVehicle(rootVehicle.Vehicle)
            };
            return response;
        }

        /// <summary>
        /// Imports vehicles record by record after validating the session. It throws
        /// ArgumentException when VehicleRecords is null or empty. Each record that gets through
        /// calls the public add methods, and every one of those commits its own unit of work, so
        /// records imported before a later failure stay saved.
        /// </summary>
        public ImportVehicleResponse ImportVehicle(ImportVehicleRequest request)
        {
            IApplicationSession userSession = null;
            SessionHelper.ValidateSession(request, out userSession);

            if (request.VehicleRecords == null || !request.VehicleRecords.Any())
            {
                throw new ArgumentException("VehicleRecords");
            }
            var repo = Repositories.VehicleRepository;
            var messages = new List<string>();
            foreach (var r in request.VehicleRecords)
            {
                ICustomer owner = null;
                var makeId = Guid.Empty;
                var modelId = Guid.Empty;
                // The owner is searched by customer code first. The name is used only when the
                // code is blank. Both comparisons ignore case.
                if (!string.IsNullOrWhiteSpace(r.OwnerCode))
                {
                    owner = Repositories.CustomerRepository.All().FirstOrDefault(x => x.CustomerCode.Equals(r.OwnerCode,StringComparison.InvariantCultureIgnoreCase));
                }
                else if (!string.IsNullOrWhiteSpace(r.OwnerName))
                {
                    owner = Repositories.CustomerRepository.All().FirstOrDefault(x => x.CustomerName.Equals(r.OwnerName,StringComparison.InvariantCultureIgnoreCase));
                }

                // A record without a matching owner is skipped, and the only trace it leaves is a
                // message in the response.
                if (owner == null)
                {
                    messages.Add(string.Format("vehicle {0} is not imported, there was no matching owner for this vehicle.", r.RegistrationNumber));
                    continue;
                }

                // A registration number that already exists, compared without regard to case, is
                // skipped silently and adds no message.
                if (repo.Find().Any(x => x.RegistrationNo.Equals(r.RegistrationNumber,StringComparison.InvariantCultureIgnoreCase)))
                    continue;

                if (!string.IsNullOrWhiteSpace(r.Make))
                {
                    makeId = GetMakeId(r.Make);
                    // If the make name is unknown, for example "Toyota" with no matching make, a
                    // new make is created and committed right away. Its CreateNew Id then becomes
                    // makeId for the model and the vehicle.
                    if (makeId == Guid.Empty)
                    {
                        var make = VehicleMake.CreateNew();
                        make.Make = r.Make;
                        var addMakeRequest = new AddVehicleMakeRequest
                        {
                            SessionId = request.SessionId,
                            VehicleMakes = new[] { make }
                        };
                        AddVehicleMake(addMakeRequest);
                        makeId = make.Id;
                    }
                }

                // A model is resolved only when a make name is also given, so a record with a
                // model but no make keeps modelId as Guid.Empty. GetModelId matches by model name
                // alone, so an existing model under another make is reused.
                if (!string.IsNullOrWhiteSpace(r.Model) && !string.IsNullOrWhiteSpace(r.Make))
                {
                    modelId = GetModelId(r.Model);
                    if (modelId == Guid.Empty)
                    {
                        var model = VehicleModel.CreateNew();
                        model.MakeId = makeId;
                        model.Model = r.Model;
                        var addModelRequest = new AddVehicleModelRequest
                        {
                            SessionId = request.SessionId,
                            VehicleModels = new[] { model }
                        };
                        AddVehicleModel(addModelRequest);
                        modelId = model.Id;
                    }
                }

                // ClientOwnVehicle is always true for imported vehicles. The next service and
                // warrant dates are passed through so that AddVehicle creates the maintenance
                // rows.
                var vehicle = Service.Common.DTO.Vehicle.CreateNew();
                vehicle.ClientId = owner.Id;
                vehicle.ChassisNo = r.ChassisNumber;
                vehicle.ClientOwnVehicle = true;
                vehicle.EngineNo = r.EngineNumber;
                vehicle.MakeId = makeId;
                vehicle.Mileage = r.Mileage;
                vehicle.ModelId = modelId;
                vehicle.NextServiceDate = r.NextServiceDate;
                vehicle.NextWarrantDate = r.NextWarrantDate;
                vehicle.RegistrationNo = r.RegistrationNumber;
                vehicle.VinNo = r.VinNumber;
                vehicle.Year = r.Year;
                // The request carries no Make, Model or CustomerName, so PreprocessVehicleRequest
                // only fills names, and with those empty it leaves the ids set above as they are.
                var addVehicleRequest = new AddVehicleRequest { Vehicles = new[] { vehicle }, SessionId = request.SessionId };
                AddVehicle(addVehicleRequest);
            }

            var result = new ImportVehicleResponse { Success = true, Messages = messages.ToArray() };
            return result;
        }

        #region private region

        /// <summary>
        /// Helper.Convert copies the DTO's matching properties, including Id, onto a fresh domain
        /// vehicle.
        /// </summary>
        private IVehicle CreateNewVehicle(Service.Common.DTO.Vehicle source)
        {
            var destination = new Domain.DomainObjects.Vehicle();
            Service.Common.Helper.Convert(source, destination);
            return destination;
        }

        /// <summary>
        /// The Id comes from the DTO, so a model registered here keeps the id that the caller
        /// already holds before the commit.
        /// </summary>
        private IVehicleModel CreateNewVehicleModel(Service.Common.DTO.VehicleModel source)
        {
            var destination = new Domain.DomainObjects.VehicleModel();
            SetVehicleModel(source, destination);

            return destination;
        }

        /// <summary>
        /// Keeps the DTO Id, which PreprocessVehicleRequest relies on when it sets vehicle.MakeId
        /// to newMake.Id before the unit of work commits.
        /// </summary>
        private IVehicleMake CreateNewVehicleMake(Service.Common.DTO.VehicleMake source)
        {
            var destination = new Domain.DomainObjects.VehicleMake();
            SetVehicleMake(source, destination);

            return destination;
        }

        /// <summary>
        /// Copies only Id, MakeId and Model. Any other DTO field is left unchanged on the
        /// destination.
        /// </summary>
        private void SetVehicleModel(Service.Common.DTO.VehicleModel source, IVehicleModel destination)
        {
            destination.Id = source.Id;
            destination.MakeId = source.MakeId;
            destination.Model = source.Model;
        }

        /// <summary>
        /// Copies only Id and Make onto the destination.
        /// </summary>
        private void SetVehicleMake(Service.Common.DTO.VehicleMake source, IVehicleMake destination)
        {
            destination.Id = source.Id;
            destination.Make = source.Make;
        }

        /// <summary>
        /// Loads the existing domain vehicle by the DTO's Id and overwrites its properties in place
        /// with Helper.Convert. An unknown id throws ArgumentNullException.
        /// </summary>
        private IVehicle GetVehicleToUpdate(Service.Common.DTO.Vehicle source)
        {
            var vehicle = Repositories.VehicleRepository.FindVehicle(new FindVehicleRequest { VehicleId = source.Id })
                .Records.FirstOrDefault();
            if (vehicle == null)
            {
                throw new ArgumentNullException("Vehicle could not be found");
            }

            Service.Common.Helper.Convert(source, vehicle);
            return vehicle;
        }

        /// <summary>
        /// Loads the existing model by id and overwrites Id, MakeId and Model through
        /// SetVehicleModel. An unknown id throws ArgumentNullException.
        /// </summary>
        private IVehicleModel GetVehicleModelToUpdate(VehicleModel source)
        {
            var repo = Repositories.VehicleModelRepository;
            var vehicleModel = repo.FindVehicleModel(new FindVehicleModelRequest { VehicleModelIds = new[] { source.Id } }).Records.FirstOrDefault();
            if (vehicleModel == null)
            {
                throw new ArgumentNullException("Vehicle model could not be found");
            }

            SetVehicleModel(source, vehicleModel);
            return vehicleModel;
        }

        /// <summary>
        /// Loads the existing make by id and overwrites it through SetVehicleMake. An unknown id
        /// throws ArgumentNullException.
        /// </summary>
        private IVehicleMake GetVehicleMakeToUpdate(VehicleMake source)
        {
            var repo = Repositories.VehicleMakeRepository;
            var vehicleMake = repo.FindVehicleMake(new FindVehicleMakeRequest() { VehicleMakeIds = new[] { source.Id } })
                .Records.FirstOrDefault();

            if (vehicleMake == null)
            {
                throw new ArgumentNullException("Vehicle make could not be found");
            }

            SetVehicleMake(source, vehicleMake);
            return vehicleMake;
        }

        /// <summary>
        /// Returns true only when no quote, work order or invoice refers to the vehicle. Each later
        /// query runs only if the earlier ones found nothing.
        /// </summary>
        private bool IsOkToDeleteVehicle(Guid vehicleId)
        {
            var isExist = false;
            isExist = Repositories.QuoteRepository.Find().Where(q => q.VehicleId.Equals(vehicleId)).Any();
            if (!isExist)
            {
                isExist = Repositories.WorkOrderRepository.Find().Where(w => w.VehicleId.Equals(vehicleId)).Any();
            }
            if (!isExist)
            {
                isExist = Repositories.InvoiceRepository.Find().Where(i => i.VehicleId.Equals(vehicleId)).Any();
            }
            return !isExist;
        }

        /// <summary>
        /// Keeps the SERVICE and WARRANT rows of a vehicle in line with its next dates. When rows
        /// exist, only the ones found are updated, and a missing kind is not added. When no rows
        /// exist, both kinds are created as soon as either date is set.
        /// </summary>
        private void SetupVehicleMaintenanceDate(Service.Common.DTO.Vehicle vehicle, UnitOfWork uow)
        {
            var vehicleMaintenances = Repositories.VehicleMaintenance.Find().Where(vm => vm.VehicleId.Equals(vehicle.Id));

            IVehicleMaintenanceDate serviceDate = null;
            IVehicleMaintenanceDate warrantDate = null;

            if (vehicleMaintenances.Any())
            {
                serviceDate = vehicleMaintenances.FirstOrDefault(vm => vm.Description.ToUpper().Equals("SERVICE"));
                if (serviceDate != null)
                {
                    // Sent goes back to false only when the due date actually changes. Saving the
                    // same date again keeps a row that was already marked sent as sent.
                    if (vehicle.NextServiceDate != serviceDate.DueDate)
                    {
                        serviceDate.Sent = false;
                    }
                    serviceDate.DueDate = vehicle.NextServiceDate;
                    // The row is registered as changed even when nothing differs, so every save of
                    // the vehicle writes both rows.
                    uow.RegisterChanged(serviceDate, Repositories.VehicleMaintenance);
                }
                warrantDate = vehicleMaintenances.FirstOrDefault(vm => vm.Description.ToUpper().Equals("WARRANT"));
                if (warrantDate != null)
                {
                    if (vehicle.NextWarrantDate != warrantDate.DueDate)
                    {
                        warrantDate.Sent = false;
                    }
                    warrantDate.DueDate = vehicle.NextWarrantDate;
                    uow.RegisterChanged(warrantDate, Repositories.VehicleMaintenance);
                }
            }
            else
            {
                // Both rows are created together. For example, a vehicle with only NextServiceDate
                // set gets a SERVICE row with that date and a WARRANT row whose DueDate is null,
                // and both start unsent.
                if (vehicle.NextServiceDate != null || vehicle.NextWarrantDate != null)
                {
                    serviceDate = new Domain.DomainObjects.VehicleMaintenanceDate();
                    serviceDate.Id = Guid.NewGuid();
                    serviceDate.VehicleId = vehicle.Id;
                    serviceDate.Description = "SERVICE";
                    serviceDate.DueDate = vehicle.NextServiceDate;
                    serviceDate.Sent = false;
                    uow.RegisterNew(serviceDate, Repositories.VehicleMaintenance);

                    warrantDate = new Domain.DomainObjects.VehicleMaintenanceDate();
                    warrantDate.Id = Guid.NewGuid();
                    warrantDate.VehicleId = vehicle.Id;
                    warrantDate.Description = "WARRANT";
                    warrantDate.DueDate = vehicle.NextWarrantDate;
                    warrantDate.Sent = false;
                    uow.RegisterNew(warrantDate, Repositories.VehicleMaintenance);
                }
            }
        }

        /// <summary>
        /// Registers the removal of every maintenance row of the vehicle in the caller's unit of
        /// work. Nothing is stored until that unit of work commits.
        /// </summary>
        private void DeleteVehicleMaintenanceDate(Guid vehicleId, UnitOfWork uow)
        {
            var vehicleMaintenances = Repositories.VehicleMaintenance.Find().Where(vm => vm.VehicleId.Equals(vehicleId));
            if (vehicleMaintenances.Any())
            {
                var repo = Repositories.VehicleMaintenance;
                foreach (var m in vehicleMaintenances)
                {
                    uow.RegisterRemoved(m, repo);
                }
            }
        }

        /// <summary>
        /// Builds the API request with Basic fixed to "1", the plate from the caller, the
        /// credential's key, and Cache set to "1" only when caching is enabled.
        /// </summary>
        private GetVehicleRequest GetNZTARequest(GetNZTAVehicleRequest request, UserCredential credential, bool enableCache)
        {
            var nztaRequest = new GetVehicleRequest
            {
                Basic = "1",
                Cache = enableCache ? "1" : "0",
                Plate = request.Plate,
                Key = credential.Key
            };

            return nztaRequest;
        }

        /// <summary>
        /// The credential holds only the API key read from preferences.
        /// </summary>
        private UserCredential GetApiCredential(string clientApiKey)
        {
            return new UserCredential
            {
                Key = clientApiKey
            };
        }
        /// <summary>
        /// Maps the API vehicle to a DTO. Make and model names become local ids by name lookup, and
        /// they stay Guid.Empty when nothing matches. Coded fields go through the lookup helpers
        /// below. NextWarrantDate is taken from the last successful WoF expiry.
        /// </summary>
        private Service.Common.DTO.Vehicle ConvertNZTAVehicle(Qualetec.QualetecOnline.Api.V1.Models.Vehicle vehicle)
        {
            var vehicleDto = new Service.Common.DTO.Vehicle
            {
                VinNo = vehicle.Vin,
                EngineNo = vehicle.EngineNo,
                Color = GetArgbColor(vehicle.MainColour),
                MakeId = GetMakeId(vehicle.Make),
                Mileage = GetOdomoter(vehicle.LatestOdometerReading),
                ModelId = GetModelId(vehicle.Model),
                NextWarrantDate = GetNormalDate(vehicle.ExpiryDateOfLastSuccessfulWof),
                RegistrationNo = vehicle.Plate,
                VehicleType = GetVehicleType(vehicle.BodyStyle),
                FuelType = GetFuelType(vehicle.FuelType),
                WofIssuedDate = GetNormalDate(vehicle.DateOfLatestWofInspection),
                Year = GetYear(vehicle.YearOfManufacture)
            };

            return vehicleDto;
        }

        /// <summary>
        /// Turns the two-digit fuel code into a description, then returns the CustomListId of the
        /// FuelType list entry with that description, ignoring case. For example, "02" looks up
        /// "Diesel", and any code not listed, including null, looks up "Other".
        /// </summary>
        private int GetFuelType(string fuelType)
        {
            string sfuel ="";
            switch(fuelType)
            {
                case "01":
                    sfuel = "Patrol";
                    break;
                case "02":
                    sfuel = "Diesel";
                    break;
                case "03":
                    sfuel = "CNG";
                    break;
                case "04":
                    sfuel = "LPG";
                    break;
                case "05":
                    sfuel = "Electric";
                    break;
                default:
                    sfuel = "Other";
                    break;

            }

            var typeId = Repositories.CustomList.Find().Where(cl => cl.CustomListTypeId == (int)CustomListType.FuelType && cl.Description.Equals(sfuel,StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if(typeId!=null)
            {
                return typeId.CustomListId;
            }
            // Returns 1 whenever no list entry matches the description.
            return 1;
        }

        /// <summary>
        /// Turns the body-style code into a description and returns the first VehicleType list
        /// entry whose lowercased description contains it. For example, "HA" matches any entry
        /// containing "hatchback". An unknown code returns 1 without a lookup.
        /// </summary>
        private int? GetVehicleType(string bodyStyle)
        {


            string svehicleType = "";
            switch (bodyStyle)
            {
                case "AT":
                    svehicleType = "Articulated Truck";
                    break;
                case "CC":
                    svehicleType = "Cab-Chassis only";
                    break;
                case "CV":
                    svehicleType = "Convertible";
                    break;
                case "FT":
                    svehicleType = "Flat Deck Truck";
                    break;
                case "HA":
                    svehicleType = "Hatchback";
                    break;
                case "HB":
                    svehicleType = "Heavy Bus/Service Coach";
                    break;
                case "HV":
                    svehicleType = "Heavy Van";
                    break;
                case "LB":
                    svehicleType = "Minibus";
                    break;
                case "LV":
                    svehicleType = "Light Van";
                    break;
                case "MC":
                    svehicleType = "Motorcycle";
                    break;
                case "MM":
                    svehicleType = "Mobile Machine";
                    break;
                case "OR":
                    svehicleType = "Off Road";
                    break;
                case "OT":
                    svehicleType = "Other Truck";
                    break;
                case "SC":
                    svehicleType = "Self Propelled Caravan";
                    break;
                case "SL":
                    svehicleType = "Saloon";
                    break;
                case "SP":
                    svehicleType = "Sports Car";
                    break;
                case "SW":
                    svehicleType = "Station Wagon";
                    break;
                case "TA":
                    svehicleType = "Tractor";
                    break;
                case "TB":
                    svehicleType = "Boat Trailer";
                    break;
                case "TC":
                    svehicleType = "Caravan";
                    break;
                case "TD":
                    svehicleType = "Domestic Trailer";
                    break;
                case "TF":
                    svehicleType = "Flat Deck Trailer";
                    break;
                case "TO":
                    svehicleType = "Other Commercial Trailer";
                    break;
                case "UT":
                    svehicleType = "Utility";
                    break;
            }

            if(!string.IsNullOrWhiteSpace(svehicleType))
            {
                // The match is a substring test, so the first entry whose text includes the
                // description is used, even if it is longer.
                var typeId = Repositories.CustomList.Find().Where(cl => cl.CustomListTypeId == (int)CustomListType.VehicleType && cl.Description.ToLower().Contains(svehicleType.ToLower())).FirstOrDefault();
                if(typeId!=null)
                {
                    return typeId.CustomListId;
                }

            }

            return 1;
        }

        /// <summary>
        /// A missing or non-numeric odometer reading gives 0 because TryParse fails.
        /// </summary>
        private int GetOdomoter(string odometer)
        {
            int mileage = 0;
            int.TryParse(odometer, out mileage);
            return mileage;
        }

        /// <summary>
        /// Matches make names by comparing their lowercased forms. A blank name, or a name that
        /// matches no make, gives Guid.Empty.
        /// </summary>
        private Guid GetMakeId(string make)
        {
            if (string.IsNullOrWhiteSpace(make))
            {
                return Guid.Empty;
            }
            var mk = Repositories.VehicleMakeRepository.All().FirstOrDefault(m => m.Make.ToLower().Equals(make.ToLower()));
            if (mk == null)
            {
                return Guid.Empty;
            }

            return mk.Id;
        }

        /// <summary>
        /// Matches a model name ignoring case, across all makes, and returns the first match. A
        /// blank or unknown name gives Guid.Empty.
        /// </summary>
        private Guid GetModelId(string model)
        {
            if (string.IsNullOrWhiteSpace(model))
            {
                return Guid.Empty;
            }
            var md = Repositories.VehicleModelRepository.All().FirstOrDefault(m => m.Model.Equals(model, StringComparison.InvariantCultureIgnoreCase));
            if (md == null)
            {
                return Guid.Empty;
            }

            return md.Id;
        }

        private int? GetArgbColor(string color)
        {
            return Service.Common.Helper.GetColor(color);
        }
        /// <summary>
        /// Reads the string as a number of seconds since the Unix epoch in UTC and converts it to
        /// local time. For example, "86400" gives one day after the epoch. A non-blank string that
        /// is not numeric parses as 0 and returns the epoch itself in local time.
        /// </summary>
        private DateTime? GetNormalDate(string dataLastSuccessfullWof)
        {
            if (string.IsNullOrWhiteSpace(dataLastSuccessfullWof))
            {
                return null;
            }

            double milliseconds = 0d;
            double.TryParse(dataLastSuccessfullWof, out milliseconds);

            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            time = time.AddSeconds(milliseconds).ToLocalTime();

            return time;
        }

        /// <summary>
        /// A missing or non-numeric year gives 0.
        /// </summary>
        private int GetYear(string sYear)
        {
            var year = 0;
            int.TryParse(sYear, out year);
            return year;
        }

        /// <summary>
        /// Fills in the vehicle's MakeId, ModelId and ClientId from the request-level names, and
        /// only when each id is still Guid.Empty. Any make, model or customer it creates is
        /// registered in the caller's unit of work, so it is saved together with the vehicle.
        /// </summary>
        private void  PreprocessVehicleRequest(string make, string model, string customerName, Service.Common.DTO.Vehicle vehicle,IUnitOfWork uow)
        {
            var makeId = Guid.Empty;
            // The local makeId is set only when a new make is created here. The model step falls
            // back to vehicle.MakeId otherwise.
            if (!string.IsNullOrWhiteSpace(make) && vehicle.MakeId == Guid.Empty)
            {
                var veMake = Repositories.VehicleMakeRepository.All().FirstOrDefault(m => m.Make.Like(make));
                if (veMake != null)
                {
                    vehicle.MakeId = veMake.Id;
                }
                else
                {

                    // The DTO Id from CreateNew is kept by CreateNewVehicleMake, so the vehicle
                    // can point to the new make before it is committed.
                    var newMake = Service.Common.DTO.VehicleMake.CreateNew();
                    newMake.Make = make;
                    uow.RegisterNew(CreateNewVehicleMake(newMake), Repositories.VehicleMakeRepository);
                    makeId = newMake.Id;
                    vehicle.MakeId = newMake.Id;
                }
            }

            if (!string.IsNullOrWhiteSpace(model) && vehicle.ModelId == Guid.Empty)
            {
                if (makeId == Guid.Empty)
                {
                    makeId = vehicle.MakeId;
                }
                // With no make id at all, the model name is ignored and ModelId stays empty.
                if (makeId != Guid.Empty)
                {
                    // The model is searched only within the resolved make, unlike GetModelId,
                    // which ignores the make.
                    var vModel = Repositories.VehicleModelRepository.All().FirstOrDefault(m => m.MakeId == makeId && m.Model.Like(model));
                    if (vModel != null)
                    {
                        vehicle.ModelId = vModel.Id;
                    }
                    else
                    {
                        var newModel = Service.Common.DTO.VehicleModel.CreateNew();
                        newModel.Model = model;
                        newModel.MakeId = makeId;
                        uow.RegisterNew(CreateNewVehicleModel(newModel), Repositories.VehicleModelRepository);
                        vehicle.ModelId = newModel.Id;
                    }
                }
            }

            // A customer is looked up by name with Like. If none is found, a new customer is
            // created and registered in the caller's unit of work.
            if (!string.IsNullOrWhiteSpace(customerName) && vehicle.ClientId == Guid.Empty)
            {
                //find the customer
                var customer = Repositories.CustomerRepository.All().FirstOrDefault(c => c.CustomerName.Like(customerName));
                if (customer != null)
                {
                    vehicle.ClientId = customer.Id;
                    return;
                }

                // The new customer's payment settings come from the first Customer-type
                // preference: DefaultPaymentMethod is cast to int and DefaultPaymentTerm is parsed
                // as a Guid.
                var customerPref = Repositories.PreferenceRepository.Find().Where(p => p.PreferenceType == (int)PreferenceType.Customer).FirstOrDefault();
                var defaultPaymentTerm = Repositories.PreferenceValueRepository.Find().Where(pv => pv.PreferenceId == customerPref.Id && pv.PreferenceDescription.Equals("DefaultPaymentTerm", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                var defaultPaymentMethod = Repositories.PreferenceValueRepository.Find().Where(pm => pm.PreferenceId == customerPref.Id && pm.PreferenceDescription.Equals("DefaultPaymentMethod", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

                var newCustomer = Service.Common.DTO.Customer.CreateNew();
                newCustomer.CustomerName = customerName;
                newCustomer.PaymentMethodId = (int)defaultPaymentMethod.Value;
                newCustomer.PaymentTermId = Guid.Parse((defaultPaymentTerm.Value).ToString());
                newCustomer.DefaultPricingLevel = (int)TordeMex.PricingLevel.One;

                var customerDomain = new Qualetec.DorlaBex.Domain.DomainObjects.Customer();
                Service.Common.Helper.Convert(newCustomer, customerDomain);
                // The customer code comes from the repository's NextNumber rather than the DTO.
                customerDomain.CustomerCode = Repositories.CustomerRepository.NextNumber();
                uow.RegisterNew(customerDomain, Repositories.CustomerRepository);
                vehicle.ClientId = customerDomain.Id;
            }
        }

        /// <summary>
        /// Makes sure the make and model returned by the API exist locally, adding each missing one
        /// through the public add methods, which commit separately. The new model is tied to the
        /// make id resolved or created just before it.
        /// </summary>
        private void UpdateLocalDataForUnavailableRelatedVehicle(VehicleRootObject rootVehicle, GetNZTAVehicleRequest request)
        {
            if (rootVehicle == null)
            {
                return;
            }

            var makeId = GetMakeId(rootVehicle.Vehicle.Make);
            if (makeId == Guid.Empty)
            {
                var make = VehicleMake.CreateNew();
                make.Make = rootVehicle.Vehicle.Make;
                var addMakeRequest = new AddVehicleMakeRequest
                {
                    SessionId = request.SessionId,
                    VehicleMakes = new[] { make }
                };
                AddVehicleMake(addMakeRequest);
                makeId = make.Id;

            }

            // The model lookup ignores the make, so a model name that already exists under another
            // make is not added again.
            var modelId = GetModelId(rootVehicle.Vehicle.Model);
            if (modelId == Guid.Empty)
            {
                var model = VehicleModel.CreateNew();
                model.MakeId = makeId;
                model.Model = rootVehicle.Vehicle.Model;
                var addModelRequest = new AddVehicleModelRequest
                {
                    SessionId = request.SessionId,
                    VehicleModels = new[] { model }
                };
                AddVehicleModel(addModelRequest);
                
            }
           
        }

        #endregion
    }
}
