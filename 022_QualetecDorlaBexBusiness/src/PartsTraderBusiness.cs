/*
 * Connects work orders to the PartsTrader service: it sends selected line items as a PartsTrader
 * job, records the returned request on a work order request link, polls job status, imports orders
 * with their suppliers and parts, and turns imported orders into local purchase orders with line
 * items. The work order Id doubles as the PartsTrader job identifier, and each part identifier is
 * the source line item Id, which is how later steps find local records again. Credentials come
 * from the PartstraderUserName and PartstraderPassword preference rows. Each stage reads rows an
 * earlier stage stored: create job, optionally confirm, synchronize, then save as purchase order.
 */
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.QualetecOnline.Api;
using Qualetec.PartsTrader.Api.Utilities;
using Qualetec.PartsTrader.Api.V1;
using Qualetec.PartsTrader.Api.V1.Models;
using TordeMex;
using ValroRen;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using PartsTraderJob = Qualetec.PartsTrader.Api.V1.Models.PartsTraderJob;
using PartsTraderOrder = Qualetec.PartsTrader.Api.V1.Models.PartsTraderOrder;
using Supplier = Qualetec.DorlaBex.Service.Common.DTO.Supplier;
using PurchaseOrder = Qualetec.DorlaBex.Service.Common.DTO.PurchaseOrder;
using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;

namespace Qualetec.DorlaBex.Business
{
    /// <summary>
    /// The class has no fields; every method builds its own JobResource and unit of work, so calls
    /// share only stored data.
    /// </summary>
    public class PartsTraderBusiness : IPartsTraderBusiness
    {
        /// <summary>
        /// Sends the chosen line items of one work order to PartsTrader as a new job and, on
        /// success, stores a WorkOrderRequestLink holding the returned request identifier. Bad
        /// input such as an empty work order id or no line item ids throws, while missing records
        /// or credentials return Success = false with a message, so callers must handle both
        /// outcomes.
        /// </summary>
        public CreatePartsTraderJobResponse CreatePartsTraderJob(CreatePartsTraderJobRequest request)
        {
            IApplicationSession session;
            // The session check comes first so an invalid session fails before any lookup; the
            // session is kept for the unit of work below.
            SessionHelper.ValidateSession(request, out session);

            if (request.WorkOrderId == Guid.Empty)
            {
                throw new ArgumentNullException("workOrderId");
            }

            if (request.LineItemIds == null || !request.LineItemIds.Any())
            {
                throw new ArgumentException("There is no line item to send.");
            }

            var workOrder = Repositories.WorkOrderRepository.Find().FirstOrDefault(x => x.Id == request.WorkOrderId);
            if (workOrder == null)
            {
                return new CreatePartsTraderJobResponse
                {
                    Success = false,
                    Message = "Work order not found."
                };
            }
            // Ids with no matching line item are dropped without notice: if ids a and b are sent
            // and only a exists, the job carries one part. The query stays deferred until
            // CreatePartsTraderParts lists it.
            var lineItem = Repositories.LineItemRepository.Find().Where(x => request.LineItemIds.Contains(x.Id));
            if (!lineItem.Any())
            {
                return new CreatePartsTraderJobResponse
                {
                    Success = false,
                    Message = "Line item(s) not found"
                };
            }

            // Get user name and password of PartsTrader.
            var userName = GetPreferenceText("PartstraderUserName");
            var userPassword = GetPreferenceText("PartstraderPassword");
            // Credentials are checked before any call to PartsTrader, so a missing or blank
            // preference returns a failure response without contacting the service.
            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(userPassword))
            {
                return new CreatePartsTraderJobResponse
                {
                    Success = false,
                    Message = "PartsTrader userName and password is required to access to the PartsTrader application."
                };
            }

            var partsTraderJob = CreatePartsTraderJob(workOrder, lineItem);
            var jobResource = new JobResource(new RepairerAuthorisation { UserName = userName, Password = userPassword });
            // Execute performs the remote call; its Success decides both whether a link row is
            // written and what this method reports.
            var response = jobResource.CreateJob(partsTraderJob).Execute();
            if (response.Success)
            {
                // The link starts in status New and is what SynchronizeData later polls and
                // FindPartsTraderOrder joins against.
                var workOrderHasPTRequest = CreateWorkOrderRequestLink(workOrder);
                using (var uow = new UnitOfWork(session))
                {
                    workOrderHasPTRequest.ProviderPurchaseOrderId = response.PartsTraderRequestIdentifier;
                    // Links returned by PartsTrader are kept as a JSON string, or null when none
                    // came back; SynchronizeData later overwrites this with newer links.
                    workOrderHasPTRequest.RelatedInformation = response.Links == null ? null : JsonConvert.SerializeObject(response.Links);
                    uow.RegisterNew(workOrderHasPTRequest, Repositories.WorkOrderRequestLink);
                    uow.Commit();
                }
            }
            // On failure the service response's ToString output becomes the message; on success
            // the message is empty.
            return new CreatePartsTraderJobResponse
            {
                Success = response.Success,
                Message = response.Success ? "" : response.ToString()
            };
        }

        /// <summary>
        /// Returns imported PartsTrader orders that belong to a work order with at least one
        /// request link, optionally limited to one work order. An empty WorkOrderId means no
        /// filter, so all linked orders come back.
        /// </summary>
        public FindPartsTraderOrderResponse FindPartsTraderOrder(FindPartsTraderOrderRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The order's JobIdentifier is held as text, so it is parsed to a Guid to match the
            // link's WorkOrderId.
            var query = Repositories.PartsTraderOrder.All().Where(pto => Repositories.WorkOrderRequestLink.All().Any(worl => worl.WorkOrderId ==
                Guid.Parse(pto.JobIdentifier)));
            if (request.WorkOrderId != Guid.Empty)
            {
                query = query.Where(q => Guid.Parse(q.JobIdentifier) == request.WorkOrderId);
            }

            // ToArray runs the query before the domain objects are converted to service DTOs.
            var result = query.ToArray().Convert<IPartsTraderOrder, Service.Common.DTO.PartsTraderOrder>().ToArray();
            return new FindPartsTraderOrderResponse
            {
                Success = true,
                Orders = result
            };
        }

        /// <summary>
        /// Refreshes the status of tracked PartsTrader jobs and imports the orders of jobs that
        /// reached Ordered. Each selected job is polled in turn; its matching link gets the new
        /// status and links, Ordered ones are queued, then their orders, suppliers and parts are
        /// added or updated. All changes go on one unit of work committed at the end; when no job
        /// matches, no remote call is made and Success is still true.
        /// </summary>
        public SynchronizePartsTraderDataResponse SynchronizeData(SynchronizePartsTraderDataRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            // Query job which is status new, return by partstrader or ordered
            string[] statusQuery = new[]
            { 
                PartsTraderRequestStatus.New.ToString(),  PartsTraderRequestStatus.Forward.ToString(), PartsTraderRequestStatus.Quoted.ToString(),
                PartsTraderRequestStatus.Ordered.ToString(), PartsTraderRequestStatus.Returned.ToString(), PartsTraderRequestStatus.Cancelled.ToString()
            };
            // Joins work orders to their request links and projects each link into a job DTO whose
            // Id is the link Id and whose JobIdentifier is the work order Id as text. Only links
            // in one of the listed statuses are kept.
            var jobs = (from wo in Repositories.WorkOrderRepository.Find()
                        join worl in Repositories.WorkOrderRequestLink.All()
                        on wo.Id equals worl.WorkOrderId
                        select new Service.Common.DTO.PartsTraderJob
                        {
                            Id = worl.Id,
                            JobIdentifier = worl.WorkOrderId.ToString(),
                            PartsTraderRequestIdentifier = worl.ProviderPurchaseOrderId,
                            StatusCode = worl.RequestStatus
                        }).Where(q => statusQuery.Contains(q.StatusCode));

            // Filter by specific job(s)
            if (request.WorkOrderIds != null && request.WorkOrderIds.Any())
            {
                // A null or empty WorkOrderIds list means every tracked job is synchronized.
                jobs = jobs.Where(q => request.WorkOrderIds.Contains(Guid.Parse(q.JobIdentifier)));
            }

            if (jobs.Any())
            {
                // We need job and partstrader request number to make new request
                var jobRequests = jobs.Select(x => new { x.JobIdentifier, x.PartsTraderRequestIdentifier }).ToList();

                // Unlike GetPreferenceText, First is used here, so a missing PartstraderUserName
                // or PartstraderPassword row throws instead of returning a failure response.
                var userName = Repositories.PreferenceValueRepository.Find().First(x => x.PreferenceDescription.Equals("PartstraderUserName")).Value.ToString();
                var userPassword = Repositories.PreferenceValueRepository.Find().First(x => x.PreferenceDescription.Equals("PartstraderPassword")).Value.ToString();
                var repairorAuth = new RepairerAuthorisation { UserName = userName, Password = userPassword };

                using (var uow = new UnitOfWork(session))
                {
                    var workOrderRequestLinkRepo = Repositories.WorkOrderRequestLink;
                    var jobResource = new JobResource(repairorAuth);
                    var orderedRequest = new List<Guid>();

                    // Get all latest jobs, include orderes from PartsTrader
                    jobRequests.ForEach(job =>
                    {
                        // The job is looked up by its identifier, which is the work order Id; a
                        // failed status call skips that job without stopping the loop.
                        var jobsResponse = jobResource.GetJobStatus(Guid.Parse(job.JobIdentifier)).Execute();
                        if (jobsResponse.Success)
                        {
                            // Matches on both work order and request identifier, so a work order
                            // with several links only updates the link this job came from.
                            var existingRecordInDb = workOrderRequestLinkRepo.All().FirstOrDefault(q =>
                                q.WorkOrderId.Equals(Guid.Parse(job.JobIdentifier)) && q.ProviderPurchaseOrderId.Equals(job.PartsTraderRequestIdentifier));
                            if (existingRecordInDb != null)
                            {
                                existingRecordInDb.RequestStatus = jobsResponse.JobStatus.StatusCode;
                                existingRecordInDb.RelatedInformation = jobsResponse.JobStatus.Links == null ? null : JsonConvert.SerializeObject(jobsResponse.JobStatus.Links);
                                uow.RegisterChanged(existingRecordInDb, workOrderRequestLinkRepo);
                                // Only jobs now reported as Ordered have their orders fetched; the
                                // work order id is queued once per matching link.
                                if (jobsResponse.JobStatus.StatusCode.Equals(PartsTraderRequestStatus.Ordered.ToString()))
                                {
                                    orderedRequest.Add(existingRecordInDb.WorkOrderId);
                                }
                            }
                        }
                    });

                    // Get order for partstrader job
                    if (orderedRequest.Any())
                    {
                        orderedRequest.ForEach(id =>
                        {
                            var getOrdersResponse = jobResource.GetJobOrders(id).Execute();
                            if (getOrdersResponse.Success)
                            {
                                foreach (var ptOrder in getOrdersResponse.Orders)
                                {
                                    bool newData;
                                    // A blank supplier name yields null and the order keeps
                                    // whatever SupplierId its conversion gave it; otherwise the
                                    // supplier is found by name or created in this same unit of
                                    // work.
                                    var supplier = CreateSupplier(ptOrder.SupplierName, uow);
                                    // newData tells whether the order matched a stored row; it
                                    // decides between RegisterNew and RegisterChanged below.
                                    var orderToSave = CreatePartsTraderOrderToSave(ptOrder, supplier, out newData);
                                    if (newData)
                                    {
                                        uow.RegisterNew(orderToSave, Repositories.PartsTraderOrder);
                                    }
                                    else
                                    {
                                        uow.RegisterChanged(orderToSave, Repositories.PartsTraderOrder);
                                    }

                                    foreach (var ptPart in ptOrder.Parts)
                                    {
                                        // A part is added only when no stored part under this
                                        // order has the same PartIdentifier; parts already stored
                                        // are left as they are, not updated.
                                        if (!Repositories.PartsTraderOrderPart.All().Any(x => x.PartIdentifier.Equals(ptPart.PartIdentifier) && x.OrderId == orderToSave.Id))
                                        {
                                            var partOrder = ptPart.Convert<Domain.DomainObjects.PartsTraderOrderPart>();
                                            partOrder.OrderId = orderToSave.Id;
                                            uow.RegisterNew(partOrder, Repositories.PartsTraderOrderPart);
                                        }
                                    }
                                }
                            }
                        });
                    }

                    // One commit writes every status update, order, supplier and part registered
                    // above.
                    uow.Commit();
                }
            }
            return new SynchronizePartsTraderDataResponse { Success = true };
        }

        /// <summary>
        /// Turns imported PartsTrader orders into local purchase orders with line items, skipping
        /// any order whose purchase order already exists. Throws when no order ids are given.
        /// </summary>
        public SaveAsQualetecPurchaseOrderResponse SaveAsQualetecPurchaseOrder(SaveAsQualetecPurchaseOrderRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            if (request.PartsTraderOrderIds == null || !request.PartsTraderOrderIds.Any())
            {
                throw new ArgumentException("PartsTraderOrderIds");
            }

            // GroupJoin pairs each order with all its parts, an empty group when it has none, and
            // the Join attaches the request link of the order's work order; an order whose work
            // order has two links appears twice.
            var query = Repositories.PartsTraderOrder.All().GroupJoin(Repositories.PartsTraderOrderPart.All(), o => o.Id, ol => ol.OrderId, (o, OP) => new { o, OP })
                                              .Join(Repositories.WorkOrderRequestLink.All(), OH => Guid.Parse(OH.o.JobIdentifier), worl => worl.WorkOrderId, (OH, worl) => new
                                              {
                                                  Job = worl,
                                                  Order = OH.o,
                                                  Parts = OH.OP
                                              });
            if (request.PartsTraderOrderIds.Any())
            {
                query = query.Where(q => request.PartsTraderOrderIds.Contains(q.Order.Id));
            }

            using (var uow = new UnitOfWork(session))
            {
                foreach (var ptOrder in query)
                {
                    // An order counts as already saved when a non-void purchase order with the
                    // same number exists on the same work order; voided ones do not block a new
                    // one.
                    var po = Repositories.PurchaseOrderRepository.Find().FirstOrDefault(x =>
                        x.OrderNumber.Equals(ptOrder.Order.PurchaseOrderNumber) 
                        && x.WorkOrderId == Guid.Parse(ptOrder.Order.JobIdentifier)
                        && x.IsVoid == false);
                    if (po == null)
                    {
                        var purchaseOrder = CreateQualetecPurchaseOrder(ptOrder.Order, ptOrder.Job, uow);
                        // The header is created first because the lines take its Id and
                        // SupplierId.
                        CreateQualetecPurchaseOrderLines(ptOrder.Order, ptOrder.Parts, purchaseOrder, uow);
                    }
                }

                uow.Commit();
            }

            return new SaveAsQualetecPurchaseOrderResponse 
            {
                Success = true
            };
        }

        /// <summary>
        /// Asks PartsTrader to confirm a job, then reads its status back and stores that status on
        /// the matching request link. The job id is the work order Id, as sent by
        /// CreatePartsTraderJob. The stored status changes only when confirm and status both
        /// succeed and a link matches.
        /// </summary>
        public ConfirmPartsTraderJobResponse ConfirmPartsTraderJob(ConfirmPartsTraderJobRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            if (request.PartsTraderJobId == Guid.Empty)
            {
                throw new ArgumentNullException("PartsTraderJobId");
            }

            // Get user name and password of PartsTrader.
            var userName = GetPreferenceText("PartstraderUserName");
            var userPassword = GetPreferenceText("PartstraderPassword");
            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(userPassword))
            {
                return new ConfirmPartsTraderJobResponse
                {
                    Success = false,
                    Message = "PartsTrader userName and password is required to access to the PartsTrader application."
                };
            }

            var jobResource = new JobResource(new RepairerAuthorisation { UserName = userName, Password = userPassword });
            // Confirm the job with Part Trader
            var response = jobResource.Confirm(request.PartsTraderJobId).Execute();
            if (response.Success)
            {
                // Get job after confirm
                var statusResponse = jobResource.GetJobStatus(request.PartsTraderJobId).Execute();
                if (statusResponse.Success)
                {
                    // And update status to database
                    var partsTraderJobInDb = Repositories.WorkOrderRequestLink.All().FirstOrDefault(q =>
                        q.WorkOrderId.Equals(request.PartsTraderJobId) && q.ProviderPurchaseOrderId.Equals(response.PartsTraderRequestIdentifier));
                    if (partsTraderJobInDb != null)
                    {
                        using (var uow = new UnitOfWork(session))
                        {
                            partsTraderJobInDb.RequestStatus = statusResponse.JobStatus.StatusCode;
                            uow.RegisterChanged(partsTraderJobInDb, Repositories.WorkOrderRequestLink);
                            uow.Commit();
                        }
                    }
                }
            }

            // The failure message joins the general messages, a colon, a newline, then the job
            // state messages: messages A and B with state C give "A, B:" then a newline then "C".
            return new ConfirmPartsTraderJobResponse
            {
                Success = response.Success,
                Message = response.Success ? "" : string.Format("{0}:{1}{2}", string.Join(", ", response.Messages), Environment.NewLine, string.Join(", ", response.JobStateMessages))
            };
        }

        #region helper methods

        /// <summary>
        /// Create PartsTraderJob
        /// </summary>
        private static string GetPreferenceText(string description)
        {
            // Returns the preference value as text, or null when no row has that description or
            // its value is null, so callers can test for blank credentials.
            var preference = Repositories.PreferenceValueRepository.Find().FirstOrDefault(x => x.PreferenceDescription.Equals(description));
            return preference == null || preference.Value == null ? null : preference.Value.ToString();
        }

        private PartsTraderJob CreatePartsTraderJob(IWorkOrder workOrder, IQueryable<ILineItem> lineItems)
        {
            // JobIdentifier is the work order Id, which later calls use to find the job and its
            // link again.
            return new PartsTraderJob()
            {
                JobIdentifier = workOrder.Id.ToString(),
                VehicleRegistrationNumber = GetVehicleRego(workOrder.VehicleId),
                Parts = CreatePartsTraderParts(lineItems.ToList())
            };
        }

        private Part[] CreatePartsTraderParts(List<ILineItem> lineItems)
        {
            var result = new List<Part>();
            foreach (var lineItem in lineItems)
            {
                // Each line item becomes one part whose PartIdentifier is the line item Id, which
                // CreateQualetecPurchaseOrderLines parses back to find that item. A null quantity
                // is sent as 0 and a fractional one is truncated, so 2.7 becomes 2.
                result.Add(new Part
                {
                    PartIdentifier = lineItem.Id.ToString(),
                    PartNumber = lineItem.PartNumber,
                    Description = lineItem.ProductDescription,
                    Quantity = (int)lineItem.Quantity.GetValueOrDefault()
                });
            }
            return result.ToArray();
        }

        /// <summary>
        /// Get vehicle's number plate (Registration No.)
        /// </summary>
        private string GetVehicleRego(Guid vehicleId)
        {
            // A missing vehicle gives an empty registration rather than null.
            var vehicle = Repositories.VehicleRepository.Find().FirstOrDefault(x => x.Id == vehicleId);
            if (vehicle != null)
            {
                return vehicle.RegistrationNo;
            }
            return "";
        }

        /// <summary>
        /// Create WorkOrderRequestLink
        /// </summary>
        private WorkOrderRequestLink CreateWorkOrderRequestLink(IWorkOrder workOrder)
        {
            // RequestStatus uses the enum name, the same text as ToString, so it matches the
            // status strings SynchronizeData filters on.
            return new WorkOrderRequestLink
            {
                Id = Guid.NewGuid(),
                WorkOrderId = workOrder.Id,
                ProviderId = 1,
                RequestStatus = Enum.GetName(typeof(PartsTraderRequestStatus), PartsTraderRequestStatus.New),
            };
        }

        /// <summary>
        /// Create IPartsTraderOrder object from PartsTrader.PartsTraderOrder
        /// </summary>
        /// <param name="newData">Return true if the it is a new one, false if it is in the db already.</param>
        private IPartsTraderOrder CreatePartsTraderOrderToSave(PartsTraderOrder source, ISupplier supplier, out bool newData)
        {
            // Starts as false so a match against a stored row reports an update.
            newData = false;
            IPartsTraderOrder result = null;
            // With a purchase order number the match is on job and number, so one job can hold
            // several orders; without one, the first stored order of the job is taken.
            if (!string.IsNullOrWhiteSpace(source.PurchaseOrderNumber))
            {
                result = Repositories.PartsTraderOrder.All().FirstOrDefault(q => q.JobIdentifier.Equals(source.JobIdentifier)
                    && q.PurchaseOrderNumber.Equals(source.PurchaseOrderNumber));
            }
            else
            {
                result = Repositories.PartsTraderOrder.All().FirstOrDefault(q => q.JobIdentifier.Equals(source.JobIdentifier));
            }
            if (result == null)
            {
                newData = true;
                result = source.Convert<Domain.DomainObjects.PartsTraderOrder>();
            }
            else
            {
                // The stored Id is saved and put back after copying, so the existing row keeps its
                // key and RegisterChanged updates it.
                var id = result.Id;
                source.Convert(result);
                result.Id = id;
            }

            // A null supplier leaves SupplierId as the conversion set it.
            if (supplier != null)
            {
                result.SupplierId = supplier.Id;
            }

            return result;
        }

        /// <summary>
        /// Create new supplier
        /// </summary>
        private ISupplier CreateSupplier(string supplierName, IUnitOfWork uow)
        {
            // Returns null for a blank name; otherwise finds a supplier by name ignoring case, or
            // adds one through SupplierBusiness in the caller's unit of work so it is saved with
            // the order.
            Supplier supplier = null;
            if (!string.IsNullOrWhiteSpace(supplierName))
            {
                var supplierInDb = Repositories.SupplierRepository.Find().FirstOrDefault(x => x.CompanyName.Equals(supplierName, StringComparison.InvariantCultureIgnoreCase));
                if (supplierInDb == null)
                {
                    supplier = Supplier.CreateNew();
                    supplier.CompanyName = supplierName;
                    var response = ((ISupplierBusiness)ObjectFactory.Resolve<SupplierBusiness>()).AddSupplier(new AddSupplierRequest { Suppliers = new[] { supplier } }, uow);
                    // On success the first supplier in the response replaces the locally built
                    // one; otherwise the local one is returned.
                    if (response.Success)
                    {
                        supplier = response.AddedSuppliers.FirstOrDefault();
                    }
                }
                else
                {
                    supplier = supplierInDb.Convert<Supplier>();
                }
            }
            return supplier;
        }

        /// <summary>
        /// Create purch order in DorlaBex
        /// </summary>
        private IPurchaseOrder CreateQualetecPurchaseOrder(IPartsTraderOrder source, IWorkOrderRequestLink workOrderRequestLink, IUnitOfWork uow)
        {
            // Builds the header from an imported order and registers it through
            // PurchaseOrderBusiness in the caller's unit of work.
            var purchaseOrder = PurchaseOrder.CreateNew();
            purchaseOrder.Memo = source.Comments;
            // Missing order or delivery dates become the default DateTime value.
            purchaseOrder.OrderDate = source.DateOrdered.GetValueOrDefault();
            if (!string.IsNullOrWhiteSpace(source.PurchaseOrderNumber))
            {
                purchaseOrder.OrderNumber = source.PurchaseOrderNumber;                
            }
            else
            {
                // If there is no purchase order number from partstrader, we use the provider purchase order id
                purchaseOrder.OrderNumber = workOrderRequestLink.ProviderPurchaseOrderId;
            }
            purchaseOrder.PromisedDate = source.ExpectedDeliveryDate.GetValueOrDefault();

            var companyInfo = Repositories.CompanyRepository.GetCompany();
            // ShipTo is set only when the company has an address; otherwise it keeps what
            // CreateNew gave it.
            if (companyInfo.Address != null)
            {
                purchaseOrder.ShipTo = companyInfo.Address.ToInlineAddress();
            }

            // Get status is sent
            purchaseOrder.StatusId = (Int32)PurchaseOrderStatus.Sent;
            // Subtotal adds parts price, freight and success fee, so 100, 10 and 5 give 115, while
            // GST goes to TaxTotal. Freight and fee also appear as their own lines in
            // CreateQualetecPurchaseOrderLines.
            purchaseOrder.Subtotal = source.PartsPrice + source.Freight + source.SuccessFee;
            purchaseOrder.SupplierId = source.SupplierId;
            purchaseOrder.TaxTotal = source.GST;
            purchaseOrder.WorkOrderId = Guid.Parse(source.JobIdentifier);

            // Create purchase order
            ((IPurchaseOrderBusiness)ObjectFactory.Resolve<PurchaseOrderBusiness>()).AddPurchaseOrder(new AddPurchaseOrderRequest { PurchaseOrder = purchaseOrder }, uow);

            return purchaseOrder;
        }

        /// <summary>
        /// Create purchase order lines
        /// </summary>
        private void CreateQualetecPurchaseOrderLines(IPartsTraderOrder ptOrder, IEnumerable<IPartsTraderOrderPart> parts, IPurchaseOrder purchaseOrder, IUnitOfWork uow)
        {
            // line stays 1 and serves only as the quantity of the freight and success fee lines.
            int line = 1;
            var poLines = new List<LineItem>();
            ILineItemBusiness business = ObjectFactory.Resolve<LineItemBusiness>();
            var newLineItems = new AddLineItemRequest();
            foreach (var part in parts)
            {
                // PartIdentifier is expected to be the source line item Id, and Guid.Parse throws
                // on text that is not a Guid. A found item lends its costing type, subtype,
                // product code and product and becomes the related line item; otherwise the line
                // is Custom with Average costing.
                var originalLineItem = Repositories.LineItemRepository.Find().FirstOrDefault(x => x.Id == Guid.Parse(part.PartIdentifier));
                var poLineItem = LineItem.CreateNew();
                // ActionId ties each line to the new purchase order.
                poLineItem.ActionId = purchaseOrder.Id;
                poLineItem.CostingType = originalLineItem == null ? (Int32)CostingType.Average : originalLineItem.CostingType;
                poLineItem.LineItemSubType = originalLineItem == null ? (Int32)LineItemSubType.Custom : originalLineItem.LineItemSubType;
                poLineItem.LineItemType = (Int32)LineItemType.PurchaseOrder;
                poLineItem.PriceTypeId = (Int32)PriceType.Cost;
                poLineItem.ProductCode = originalLineItem == null ? null : originalLineItem.ProductCode;
                poLineItem.ProductDescription = part.PartDescription;
                poLineItem.ProductId = originalLineItem == null ? null : originalLineItem.ProductId;
                poLineItem.Quantity = (decimal)part.Quantity;
                poLineItem.RelatedLineItemId = originalLineItem == null ? null : (Guid?)originalLineItem.Id;
                poLineItem.SupplierId = purchaseOrder.SupplierId;
                poLineItem.TaxAmount = part.GST;
                poLineItem.TaxType = (Int32)LineItemTaxType.TaxExclusive;
                poLineItem.UnitCost = part.UnitPrice;
                poLines.Add(poLineItem);
            }

            // Freight becomes its own line of quantity 1 only when positive; zero or negative
            // freight adds nothing.
            if (ptOrder.Freight > 0)
            {
                var freightLineItem = LineItem.CreateNew();
                freightLineItem.ActionId = purchaseOrder.Id;
                freightLineItem.CostingType = (Int32)CostingType.Markup;
                freightLineItem.LineItemSubType = (Int32)LineItemSubType.Custom;
                freightLineItem.LineItemType = (Int32)LineItemType.PurchaseOrder;
                freightLineItem.PriceTypeId = (Int32)PriceType.Cost;
                freightLineItem.ProductDescription = "Freight";
                freightLineItem.Quantity = line;
                freightLineItem.SupplierId = purchaseOrder.SupplierId;
                freightLineItem.TaxType = (Int32)LineItemTaxType.TaxExclusive;
                freightLineItem.UnitCost = ptOrder.Freight;
                poLines.Add(freightLineItem);
            }

            // The success fee follows the same rule as freight: one line of quantity 1 only when
            // positive.
            if (ptOrder.SuccessFee > 0)
            {
                var successFeeLineItem = LineItem.CreateNew();
                successFeeLineItem.ActionId = purchaseOrder.Id;
                successFeeLineItem.CostingType = (Int32)CostingType.Markup;
                successFeeLineItem.LineItemSubType = (Int32)LineItemSubType.Custom;
                successFeeLineItem.LineItemType = (Int32)LineItemType.PurchaseOrder;
                successFeeLineItem.PriceTypeId = (Int32)PriceType.Cost;
                successFeeLineItem.ProductDescription = "Success Fee";
                successFeeLineItem.Quantity = line;
                successFeeLineItem.SupplierId = purchaseOrder.SupplierId;
                successFeeLineItem.TaxType = (Int32)LineItemTaxType.TaxExclusive;
                successFeeLineItem.UnitCost = ptOrder.SuccessFee;
                poLines.Add(successFeeLineItem);
            }

            // Lines are added only when there is at least one, with inventory update requested,
            // inside the caller's unit of work.
            if (poLines.Any())
            {
                newLineItems.LineItems = poLines.ToArray();
                newLineItems.UpdateInventory = true;
                business.ProcessAddLineItem(newLineItems, uow, new List<ILineItem>());
            }
        }
        #endregion
    }
}
