/*
 * Serves work orders, work order templates and employee job assignments. Read methods pass the
 * request criteria to repositories and wrap the records in success responses. Write methods
 * validate the session, open a UnitOfWork, let a Process helper register new, changed or removed
 * objects in it, and commit once at the end. Creating from a template, duplicating and converting
 * to an invoice each copy a stored record and its line items (those whose ActionId points at it)
 * onto a new parent, giving each copy a fresh Id. Line item, invoice, product and audit log work
 * goes to business objects resolved from ValroRen.ObjectFactory, which register into the same unit
 * of work so one Commit covers them. Conversion to an invoice also marks the work order Completed
 * and takes invoiced quantities out of product inventory, and a Completed work order is refused by
 * the delete path.
 */
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Calculation;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Qualetec.DorlaBex.Business
{
    public partial class WorkOrderBusiness : IWorkOrderBusiness
    {
        /// <summary>
        /// Queries for work orders matching the specified criteria.
        /// </summary>
        /// <param name="request">Criteria for querying.</param>
        /// <returns>FindWorkOrderResponse object containing a list of WorkOrder object that meets the specified criteria.</returns>
        FindWorkOrderResponse IWorkOrderBusiness.FindWorkOrder(FindWorkOrderRequest request)
        {
            // The repository applies the request's criteria, and the records are then converted
            // from the IWorkOrder interface into WorkOrder DTOs. Unlike the summary and template
            // searches, this response carries no TotalRows.
            var result = Repositories.WorkOrderRepository.FindWorkOrder(request);

            var records = Helper.Convert<IWorkOrder, WorkOrder>(result.Records).ToArray();
            var response = new FindWorkOrderResponse { WorkOrders = records, Success = true };
            return response;
        }

        FindWorkOrderSummaryResponse IWorkOrderBusiness.FindWorkOrderSummary(FindWorkOrderSummaryRequest request)
        {
            // Summary records go into the response without conversion, and TotalRows is passed
            // through so the caller can page over the full match count.
            var result = Repositories.WorkOrderRepository.FindWorkOrderSummary(request);
            var response = new FindWorkOrderSummaryResponse
            {
                WorkOrders = result.Records.ToArray(),
                TotalRows = result.TotalRows,
                Success = true
            };
            return response;
        }

        /// <summary>
        /// Get employee jobs by work order
        /// </summary>
        /// <param name="request">Work order ID</param>
        /// <returns>List of employee job that matches the request.</returns>
        FindEmployeeJobResponse IWorkOrderBusiness.FindEmployeeJob(FindEmployeeJobRequest request)
        {
            // Reads through the summary query of the employee job repository, not through
            // FindEmployeeJob, which the assignment code below uses with the same request type;
            // records go into the response unconverted.
            var result = Repositories.EmployeeJobRepository.FindEmployeeJobSummary(request);
            var response = new FindEmployeeJobResponse
            {
                EmployeeJobs = result.Records.ToArray(),
                Success = true
            };
            return response;
        }

        /// <summary>
        /// Gets the work order template that matches the specified criteria.
        /// If a page criteria is passed, the result will be grouped by specified page, page size and sort order.
        /// If a range criteria (date) is passed,
        /// the result will be filtered by start date and end date.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        FindWorkOrderTemplateResponse IWorkOrderBusiness.FindWorkOrderTemplate(FindWorkOrderTemplateRequest request)
        {
            // TotalRows from the repository is copied so paged results still report the full
            // count, while the records are converted to WorkOrderTemplate DTOs.
            var result = Repositories.WorkOrderTemplate.FindWorkOrderTemplate(request);

            var records = Helper.Convert<IWorkOrderTemplate, WorkOrderTemplate>(result.Records).ToArray();
            var response = new FindWorkOrderTemplateResponse
            {
                WorkOrderTemplates = records,
                Success = true,
                TotalRows = result.TotalRows
            };
            return response;
        }

        /// <summary>
        /// Get a collection of work order status.
        /// </summary>
        /// <returns>FindWorkOrderStatusResponse object containing collection of work order status.</returns>
        FindWorkOrderStatusResponse IWorkOrderBusiness.FindWorkOrderStatus(FindWorkOrderStatusRequest request)
        {
            // Status records are returned as the repository gives them, with no conversion.
            var result = Repositories.WorkOrderRepository.FindWorkOrderStatus(request);
            var response = new FindWorkOrderStatusResponse { WorkOrderStatus = result.Records.ToArray(), Success = true};
            return response;
        }

        /// <summary>
        /// Adds work order.
        /// </summary>
        /// <param name="request">AddWorkOrderRequest object containing WorkOrder object to be added.</param>
        /// <returns>AddWorkOrderResponse object.</returns>
        /// <exception cref="ArgumentNullException">When no WorkOrder object is passed to AddWorkOrderRequest object.
        /// <exception cref="ValidationException">When work order failed validations.</exception>
        AddWorkOrderResponse IWorkOrderBusiness.AddWorkOrder(AddWorkOrderRequest request)
        {
            // ValidateSession hands back the session through the out parameter, and it must run
            // first because the UnitOfWork below is built from that session.
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            // Everything ProcessAddWorkOrder registers stays pending until Commit; if validation
            // or numbering throws, Commit is never reached and the using block only disposes the
            // unit of work.
            using (var uow = new UnitOfWork(session))
            {
                ProcessAddWorkOrder(request, uow);
                uow.Commit();
                var response = new AddWorkOrderResponse { Success = true};
                return response;
            }
        }

        /// <summary>
        /// Adds work order template.
        /// </summary>
        /// <param name="request">AddWorkOrderTemplateRequest object containing WorkOrderTemplate object to be added.</param>
        /// <returns>AddWorkOrderTemplateResponse object.</returns>
        /// <exception cref="ArgumentNullException">When no WorkOrder object is passed to AddWorkOrderTemplateRequest object.
        /// <exception cref="ValidationException">When work order failed validations.</exception>
        AddWorkOrderTemplateResponse IWorkOrderBusiness.AddWorkOrderTemplate(AddWorkOrderTemplateRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                ProcessAddWorkOrderTemplate(request, uow);
                // ProcessAddWorkOrderTemplate registers exactly one new item, so the first new
                // item is the template; taking it from the unit of work lets the response carry
                // the registered object, including a number CreateNewWorkOrderTemplate may have
                // assigned.
                var workOrderTemplate = uow.GetItems(TransactionType.New).FirstOrDefault() as IWorkOrderTemplate;
                uow.Commit();
                var response = new AddWorkOrderTemplateResponse { Success = true, WorkOrderTemplate = Helper.Convert<WorkOrderTemplate>(workOrderTemplate) };
                return response;
            }
        }

        /// <summary>
        /// Create a work order from a work order template.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        CreateWorkOrderFromTemplateResponse IWorkOrderBusiness.CreateWorkOrderFromTemplate(CreateWorkOrderFromTemplateRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Customer and vehicle ids are checked against Guid.Empty before any repository
                // work, so a missing id fails at once with a plain Exception; a set but unknown
                // customer id is caught later as RecordNotFoundException.
                if (request.CustomerId == Guid.Empty)
                    throw new Exception("Customer is required.");

                if (request.VehicleId == Guid.Empty)
                    throw new Exception("Vehicle is required.");

                // The template id is validated before processing, so a rejected id leaves the unit
                // of work empty.
                var validator = new LineItemTemplateValidator();
                validator.Validate(request.WorkOrderTemplateId);

                ProcessCreateWorkOrderFromTemplate(request, uow);
                // The same unit of work also holds the new line items registered by
                // ProcessCreateWorkOrderFromTemplate, so new items are filtered by type to pick
                // out the work order, whose Id is what the caller receives.
                var workOrder = uow.GetItems(TransactionType.New).Where(q => typeof(IWorkOrder).IsAssignableFrom(q.GetType())).FirstOrDefault() as IWorkOrder;
                uow.Commit();
                var response = new CreateWorkOrderFromTemplateResponse {WorkOrderId = workOrder.Id, Success = true};
                return response;
            }
        }

        /// <summary>
        /// Updates a work order.
        /// </summary>
        /// <param name="request">UpdateWorkOrderRequest object containing WorkOrder object to be updated.</param>
        /// <returns>UpdateWorkOrderResponse object.</returns>
        /// <exception cref="ArgumentNullException">When no WorkOrder object is passed to UpdateWorkOrderRequest object.
        /// <exception cref="ValidationException">When work order failed validations.</exception>
        UpdateWorkOrderResponse IWorkOrderBusiness.UpdateWorkOrder(UpdateWorkOrderRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                ProcessUpdateWorkOrder(request, uow);
                uow.Commit();
                var response = new UpdateWorkOrderResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// Updates a work order template.
        /// </summary>
        /// <param name="request">UpdateWorkOrderTemplateRequest object containing WorkOrderTemplate object to be updated.</param>
        /// <returns>UpdateWorkOrderTempateResponse object.</returns>
        /// <exception cref="ArgumentNullException">When no WorkOrder object is passed to UpdateWorkOrderTemplateRequest object.
        /// <exception cref="ValidationException">When work order failed validations.</exception>
        UpdateWorkOrderTempateResponse IWorkOrderBusiness.UpdateWorkOrderTemplate(UpdateWorkOrderTemplateRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // GetWorkOrderTemplateToUpdate builds the template from the request alone, so the
                // changed registration carries exactly the request's values.
                ProcessUpdateWorkOrderTemplate(request, uow);
                uow.Commit();
                var response = new UpdateWorkOrderTempateResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// Deletes a work order.
        /// </summary>
        /// <param name="request">DeleteWorkOrderRequest object containing WorkOrder object to be deleted.</param>
        /// <returns>DeleteWorkOrderResponse object.</returns>
        /// <exception cref="ArgumentNullException">When no WorkOrder object is passed to DeleteWorkOrderRequest object.
        /// <exception cref="ValidationException">When work order failed validations.</exception>
        DeleteWorkOrderResponse IWorkOrderBusiness.DeleteWorkOrder(DeleteWorkOrderRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Deleting also registers removal of the work order's line items and employee
                // assignments, so this single Commit applies all of them together.
                ProcessDeleteWorkOrder(request, uow);
                uow.Commit();
                var response = new DeleteWorkOrderResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// Deletes a work order template.
        /// </summary>
        /// <param name="request">DeleteWorkOrderTemplateRequest object containing WorkOrderTemplate object to be deleted.</param>
        /// <returns>DeleteWorkOrderTemplateResponse object.</returns>
        /// <exception cref="ArgumentNullException">When no WorkOrder object is passed to DeleteWorkOrderTemplateRequest object.
        /// <exception cref="ValidationException">When work order failed validations.</exception>
        DeleteWorkOrderTemplateResponse IWorkOrderBusiness.DeleteWorkOrderTemplate(DeleteWorkOrderTemplateRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Each listed template id is handled in turn; ids that match no template are
                // skipped without error.
                ProcessDeleteWorkOrderTemplate(request, uow);
                uow.Commit();
                var response = new DeleteWorkOrderTemplateResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// Assign Employees to the specific Job/WorkOrder.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        AssignEmployeeResponse IWorkOrderBusiness.AssignEmployee(AssignEmployeeRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Employees already stored as assigned to the job are skipped, so repeating a
                // request adds no second assignment for them.
                ProcessAssignEmployeeToWorkOrder(request, uow);
                uow.Commit();
                var response = new AssignEmployeeResponse { Success = true };
                return response;
            }
        }

        /// <summary>
        /// UnAssign Employees to the specific Job/WorkOrder.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        UnAssignEmployeeResponse IWorkOrderBusiness.UnAssignEmployee(UnAssignEmployeeRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // Only assignments matching both the job and one of the listed employees are
                // registered for removal.
                ProcessUnAssignEmployeeFromWorkOrder(request, uow);
                uow.Commit();
                var response = new UnAssignEmployeeResponse { Success = true };
                return response;
            }
        }

        ConvertWorkOrderToInvoiceResponse IWorkOrderBusiness.ConvertWorkOrderToInvoice(ConvertWorkOrderToInvoiceRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // The work order id is validated before anything is registered. If no work order
                // has that id, ProcessConvertWorkOrderToInvoice returns null and that null is
                // placed in the response as the Invoice.
                var validator = new WorkOrderValidator();
                validator.Validate(request.WorkOrderId);

                var invoice = ProcessConvertWorkOrderToInvoice(request, uow);
                uow.Commit();

                var response = new ConvertWorkOrderToInvoiceResponse
                {
                    Success = true,
                    Invoice = invoice
                };
                return response;
            }
        }

        /// <summary>
        /// Gets the booking jobs matching the specifying criteria.
        /// </summary>
        /// <param name="request">Booking request criteria.</param>
        /// <returns>Booking jobs for the appropriate view.</returns>
        public FindBookingResponse FindBooking(FindBookingRequest request)
        {
            // Both bounds start at today and the view option moves only the end date. Example: the
            // Month option gives today to today plus 30 days, Today keeps a single day, and any
            // other value, including an unknown one, gives today to today plus 7 days.
            var startDate = DateTime.Today;
            var endDate = DateTime.Today;
            BookingDairySummary[] jobs = null;

            switch (request.ViewOption)
            {
                case (int)TordeMex.DateRange.Today:
                    endDate = DateTime.Today;
                    break;
                case (int)TordeMex.DateRange.Month:
                    endDate = startDate.AddDays(30);
                    break;
                default:
                    endDate = startDate.AddDays(7);
                    break;
            }

            // The computed range is the only input to GetBookingDairy; nothing else from the
            // request filters the bookings.
            jobs = GetBookingDairy(startDate, endDate);

            var response = new FindBookingResponse { Success = true, Bookings = jobs };
            return response;
        }

        /// <summary>
        /// Duplicates a work order.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DuplicateWorkOrderResponse DuplicateWorkOrder(DuplicateWorkOrderRequest request)
        {
            // An empty id is rejected before the session is checked, with the parameter name as
            // the exception message.
            if (request.WorkOrderId == Guid.Empty)
                throw new ArgumentException("WorkOrderId");

            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            // The source work order and its line items are read outside the unit of work and only
            // the copies are registered. When no work order has the id, an unsuccessful response
            // is returned instead of an exception.
            var workOrder = Repositories.WorkOrderRepository.Find().FirstOrDefault(x => x.Id == request.WorkOrderId);
            if (workOrder == null)
                return new DuplicateWorkOrderResponse { Success = false, Message = "Nothing to duplicate" };

            // The copy has its own new Id, an Open status and the "<<Generated>>" placeholder
            // number, which CreateNewWorkOrder inside ProcessAddWorkOrder replaces with the
            // repository's next number.
            var newWorkOrder = DuplicateWorkOrder(workOrder);
            var newWorkOrderLineItems = DuplicateWorkOrderLineItems(workOrder, newWorkOrder);

            using (var uow = new UnitOfWork(session))
            {
                ProcessAddWorkOrder(new AddWorkOrderRequest { WorkOrder = newWorkOrder }, uow);
                // DuplicateWorkOrderLineItems returns null, not an empty array, when the source
                // has no line items, so this check decides whether any line items are added.
                if (newWorkOrderLineItems != null)
                {
                    var lineItemBusiness = ValroRen.ObjectFactory.Resolve<LineItemBusiness>();
                    lineItemBusiness.ProcessAddLineItem(new AddLineItemRequest { LineItems = newWorkOrderLineItems }, uow, new List<ILineItem>());
                }

                uow.Commit();
            }

            // The response returns the DTO that was passed to ProcessAddWorkOrder, not the domain
            // object registered in the unit of work.
            return new DuplicateWorkOrderResponse { Success = true, WorkOrder = newWorkOrder };
        }

        /// <summary>
        /// Adds work order record to the data store.
        /// </summary>
        /// <param name="request">AddWorkOrderRequest object containing work order object to be saved.</param>
        /// <param name="uow">UnitOfWork object where the update process will be registered so changes can be committed in one transaction.</param>
        /// <exception cref="ArgumentNullException">When no workorder object is passed in the AddWorkOrderRequest object.</exception>
        /// <exception cref="InvalidOperationException">When a record with the same ID is pending to be updated in the unit of work.</exception>
        /// <exception cref="ValidationException">When work order failed validations.
        public void ProcessAddWorkOrder(AddWorkOrderRequest request, IUnitOfWork uow)
        {
            // Field validation runs on the request DTO before conversion, so an invalid work order
            // throws before anything is registered. Being public and taking any IUnitOfWork, this
            // method also lets DuplicateWorkOrder register its copy inside its own unit of work.
            var repo = Repositories.WorkOrderRepository;

            ValidationHelper.EnsureFieldValid(request.WorkOrder);
            IWorkOrder item = CreateNewWorkOrder(request.WorkOrder);
            uow.RegisterNew(item, repo);        
        }

        private void ProcessAddWorkOrderTemplate(AddWorkOrderTemplateRequest request, UnitOfWork uow)
        {
            // Same steps as ProcessAddWorkOrder, but against the template repository, whose own
            // NextNumber supplies the number.
            var repo = Repositories.WorkOrderTemplate;

            ValidationHelper.EnsureFieldValid(request.WorkOrderTemplate);
            IWorkOrderTemplate item = CreateNewWorkOrderTemplate(request.WorkOrderTemplate);
         
            uow.RegisterNew(item, repo);       
        }

        private void ProcessCreateWorkOrderFromTemplate(CreateWorkOrderFromTemplateRequest request, UnitOfWork uow)
        {
            var repoWorkOrder = Repositories.WorkOrderRepository;
            var repoLineItem = Repositories.LineItemRepository;

            // The template is looked up by id; when none matches, the whole block is skipped and
            // neither a work order nor line items are registered.
            var workOrderTemplate = Repositories.WorkOrderTemplate.Find().FirstOrDefault(t => t.Id.Equals(request.WorkOrderTemplateId));
            if (workOrderTemplate != null)
            {
                // WorkOrder.CreateNew supplies the Id that the copied line items are linked to
                // further down through ActionId.
                var workOrder = WorkOrder.CreateNew();
                // Unlike the Guid.Empty check in the caller, this confirms the customer exists;
                // its payment term becomes the work order's, or Guid.Empty when the customer has
                // none.
                var customer = Repositories.CustomerRepository.All().FirstOrDefault(c => c.Id.Equals(request.CustomerId));
                if (customer == null)
                    throw new RecordNotFoundException("Customer");

                // The requested customer is both customer and invoice-to party; only the memo
                // comes from the template.
                workOrder.CustomerId = request.CustomerId;
                workOrder.InvoiceTo = request.CustomerId;
                workOrder.VehicleId = request.VehicleId;
                workOrder.Memo = workOrderTemplate.Memo;
                workOrder.PaymentTermId = customer.PaymentTermId.GetValueOrDefault();
                // Due date and work order date are both the current time, taken by two separate
                // DateTime.Now reads.
                workOrder.DueDate = DateTime.Now;
                workOrder.WorkOrderDate = DateTime.Now;
                workOrder.StatusId = (int)TordeMex.ItemStatus.Open;

                // Validation covers the fully filled work order, and CreateNewWorkOrder then
                // assigns the next number when the number is blank or the placeholder.
                ValidationHelper.EnsureFieldValid(workOrder);
                var dbWorkOrder = CreateNewWorkOrder(workOrder);

                uow.RegisterNew(dbWorkOrder, repoWorkOrder);

                // Template line items are those whose ActionId is the template's Id; ordering by
                // Sequence keeps their order in the copies.
                var allTemplateLineItems = Repositories.LineItemRepository.Find().Where(l => l.ActionId.Equals(workOrderTemplate.Id)).OrderBy(x => x.Sequence);

                var lineItems = Helper.Convert<ILineItem, LineItem>(allTemplateLineItems);
                LineItemBusiness lineItemBusiness = ValroRen.ObjectFactory.Resolve<LineItemBusiness>();

                // Each copy gets a fresh Id so the template's own line items are not overwritten,
                // is reattached to the new work order, marked as a work order line, and has
                // TaxAmount cleared before the calculation below.
                lineItems.ToList().ForEach(l =>{
                    l.Id = Guid.NewGuid();
                    l.ActionId = workOrder.Id;
                    l.LineItemType = (int)TordeMex.LineItemType.WorkOrder;
                    l.TaxAmount = null;
                });

                // The line items are registered in the same unit of work as the work order, so one
                // Commit saves both.
                lineItemBusiness.ProcessAddLineItem(new AddLineItemRequest { LineItems = lineItems.ToArray() }, uow, new List<ILineItem>());

                // calculate work order
                var company = Repositories.CompanyRepository.GetCompany();
                // Line items are calculated with the company tax rate, and the header is then
                // calculated from them on dbWorkOrder, the object already registered as new rather
                // than the DTO.
                CalculationHelper.CalculateLineItems(lineItems, company.TaxRate);

                lineItemBusiness.CalculateWorkOrderHeader(dbWorkOrder, lineItems);
            }
        }

        /// <summary>
        /// Copies the DTO into a new domain object. A number that is null, empty, whitespace or the
        /// literal "&lt;&lt;Generated&gt;&gt;" is replaced by the repository's next number; any
        /// other value is kept as given, so a duplicate marked with the placeholder always receives
        /// a fresh number.
        /// </summary>
        private IWorkOrder CreateNewWorkOrder(WorkOrder source)
        {
            var workOrder = new Domain.DomainObjects.WorkOrder();

            Helper.Convert<WorkOrder, Domain.DomainObjects.WorkOrder>(source, workOrder);
            if (string.IsNullOrWhiteSpace(workOrder.WorkOrderNumber) || workOrder.WorkOrderNumber.Equals("<<Generated>>"))
                workOrder.WorkOrderNumber = Repositories.WorkOrderRepository.NextNumber();

            return workOrder;
        }

        /// <summary>
        /// Same rule as CreateNewWorkOrder, with the template repository's NextNumber replacing a
        /// blank or "&lt;&lt;Generated&gt;&gt;" number.
        /// </summary>
        private IWorkOrderTemplate CreateNewWorkOrderTemplate(WorkOrderTemplate source)
        {
            var workOrder = new Domain.DomainObjects.WorkOrderTemplate();

            Helper.Convert<WorkOrderTemplate, Domain.DomainObjects.WorkOrderTemplate>(source, workOrder);
            if (string.IsNullOrWhiteSpace(workOrder.WorkOrderNumber) || workOrder.WorkOrderNumber.Equals("<<Generated>>"))
                workOrder.WorkOrderNumber = Repositories.WorkOrderTemplate.NextNumber();

            return workOrder;
        }

        /// <summary>
        /// Updates a work order record from the data store.
        /// </summary>
        /// <param name="request">UpdateWorkOrderRequest object containing work order object to be saved.</param>
        /// <param name="uow">UnitOfWork object where the update process will be registered so changes can be committed in one transaction.</param>
        /// <exception cref="ArgumentNullException">When no workorder object is passed in the UpdateWorkOrderRequest object.</exception>
        /// <exception cref="ValidationException">When work order failed validations.
        /// <exception cref="RecordNotFoundException">When the work order object is not found.</exception>
        private void ProcessUpdateWorkOrder(UpdateWorkOrderRequest request, UnitOfWork uow)
        {
            // Validation comes before the lookup, so an invalid DTO throws ValidationException
            // even when its id does not exist.
            ValidationHelper.EnsureFieldValid(request.WorkOrder);
            IWorkOrder workOrder = GetWorkOrderToUpdate(request.WorkOrder);

            uow.RegisterChanged(workOrder, Repositories.WorkOrderRepository);
        }

        private void ProcessUpdateWorkOrderTemplate(UpdateWorkOrderTemplateRequest request, UnitOfWork uow)
        {
            ValidationHelper.EnsureFieldValid(request.WorkOrderTemplate);
            IWorkOrderTemplate template = GetWorkOrderTemplateToUpdate(request.WorkOrderTemplate);
            uow.RegisterChanged(template, Repositories.WorkOrderTemplate);
        }

        /// <summary>
        /// Loads the stored work order and copies the DTO's fields onto that instance, so the
        /// changed registration holds the stored object with the request's values. An Id with no
        /// stored match throws RecordNotFoundException.
        /// </summary>
        private IWorkOrder GetWorkOrderToUpdate(WorkOrder source)
        {
            var workOrder = Repositories.WorkOrderRepository.Find().FirstOrDefault(wo => wo.Id.Equals(source.Id));
            if (workOrder == null)
                throw new RecordNotFoundException("Work order");

            Helper.Convert<WorkOrder, IWorkOrder>(source, workOrder);
            return workOrder;
        }

        private IWorkOrderTemplate GetWorkOrderTemplateToUpdate(WorkOrderTemplate source)
        {
            // Unlike GetWorkOrderToUpdate, this does not read the store: the template is built
            // from the DTO alone, so no RecordNotFoundException can arise here.
            IWorkOrderTemplate template = new Domain.DomainObjects.WorkOrderTemplate();

            Helper.Convert<WorkOrderTemplate, IWorkOrderTemplate>(source, template);
            return template;
        }

        /// <summary>
        /// Deletes a work order record from the data store.
        /// </summary>
        /// <param name="request">DeleteWorkOrderRequest object containing work order criteria.</param>
        /// <param name="uow">UnitOfWork object where the delete process will be registered so changes can be committed in one transaction.</param>
        /// <exception cref="ArgumentNullException">When no work order criteria is passed in the DeleteWorkOrderRequest object.</exception>
        /// <exception cref="RecordNotFoundException">When no work order object is not found.</exception>
        private void ProcessDeleteWorkOrder(DeleteWorkOrderRequest request, UnitOfWork uow)
        {
            //Get work order by work order id
            var findWorkOrderRequest = new FindWorkOrderRequest { WorkOrderId = request.WorkOrderId };
            // Only WorkOrderId is set in the criteria, and the first record returned is the one
            // deleted.
            var workOrder = Repositories.WorkOrderRepository.FindWorkOrder(findWorkOrderRequest).Records.FirstOrDefault();
            if (workOrder == null)
                throw new RecordNotFoundException("Work order not found");

            // A Completed status blocks deletion; ProcessConvertWorkOrderToInvoice sets that
            // status, so work orders converted to invoices are refused here.
            if (workOrder.StatusId == (int)TordeMex.ItemStatus.Completed)
                throw new InvalidOperationException("Completed work order cannot be deleted.");


            // Delete line items
            var lineItemBusiness = ValroRen.ObjectFactory.Resolve<LineItemBusiness>();
            // Every line item whose ActionId is this work order is collected by id and handed to
            // LineItemBusiness, which registers the removals in this same unit of work.
            var requestDeleteLineItem = new DeleteLineItemRequest
            {
                LineItemIds = Repositories.LineItemRepository.FindLineItem(new FindLineItemRequest { ActionId = workOrder.Id }).Records.Select(li => li.Id).ToArray()
            };

            lineItemBusiness.ProcessDeleteLineItem(requestDeleteLineItem, uow);

            // Delete employee jobs
            ProcessDeleteEmployeeJob(uow, workOrder);

            // The work order itself is registered for removal last, after its line items and
            // employee assignments.
            uow.RegisterRemoved(workOrder, Repositories.WorkOrderRepository);
        }

        private void ProcessDeleteEmployeeJob(UnitOfWork uow, IWorkOrder workOrder)
        {
            // Collects every employee assigned to the job and reuses the unassign path, which
            // removes the assignments matching the job and those employees.
            var requestUnassignEmployee = new UnAssignEmployeeRequest();
            requestUnassignEmployee.JobId = workOrder.Id;
            requestUnassignEmployee.EmployeeIds = Repositories.EmployeeJobRepository.Find().Where(ej => ej.JobId.Equals(workOrder.Id)).Select(e => e.EmployeeId).ToArray();
            ProcessUnAssignEmployeeFromWorkOrder(requestUnassignEmployee, uow);
        }

        /// <summary>
        /// Deletes work order template records from the data store.
        /// </summary>
        /// <param name="request">DeleteWorkOrderTemplateRequest object containing work order template IDs.</param>
        /// <param name="uow">UnitOfWork object where the delete process will be registered so changes can be committed in one transaction.</param>
        private void ProcessDeleteWorkOrderTemplate(DeleteWorkOrderTemplateRequest request, UnitOfWork uow)
        {
            //Get work order template by id
            request.WorkOrderTemplateIds.ToList().ForEach(id =>
            {
                // Each id is looked up separately; a missing template is skipped silently, while a
                // found one has its line items and then itself registered for removal. A null id
                // list makes ToList throw ArgumentNullException.
                var record = Repositories.WorkOrderTemplate.Find().FirstOrDefault(q => q.Id.Equals(id));
                if (record != null)
                {
                    // Delete line items
                    var lineItemBusiness = ValroRen.ObjectFactory.Resolve<LineItemBusiness>();
                    var requestDeleteLineItem = new DeleteLineItemRequest
                    {
                        LineItemIds = Repositories.LineItemRepository.Find().Where(l => l.ActionId.Equals(record.Id)).Select(li => li.Id).ToArray()
                    };

                    lineItemBusiness.ProcessDeleteLineItem(requestDeleteLineItem, uow);

                    uow.RegisterRemoved(record, Repositories.WorkOrderTemplate);
                }
            });
        }

        private void ProcessAssignEmployeeToWorkOrder(AssignEmployeeRequest request, UnitOfWork uow)
        {
            // Current assignments for the job are read from the store; currentEmployeeIds is a
            // deferred Select over them, enumerated again at each Contains call.
            var currentJobEmployees = Repositories.EmployeeJobRepository.FindEmployeeJob(new FindEmployeeJobRequest { JobId = request.JobId }).Records;
            var currentEmployeeIds = currentJobEmployees.Select(e => e.EmployeeId);

            var repo = Repositories.EmployeeJobRepository;
            foreach (var employeeId in request.EmployeeIds)
            {
                // Only stored assignments are checked, not ones registered in this loop, so an
                // employee id listed twice in the request is registered twice. Example: stored {A}
                // and request {A, B} registers only B.
                if (!currentEmployeeIds.Contains(employeeId))
                {
                    // Each new assignment gets its own Guid and links one employee to the job.
                    var employeeJob = new Domain.DomainObjects.EmployeeJob();
                    employeeJob.Id = Guid.NewGuid();
                    employeeJob.EmployeeId = employeeId;
                    employeeJob.JobId = request.JobId;

                    uow.RegisterNew(employeeJob, repo);
                }
            }
        }

        private void ProcessUnAssignEmployeeFromWorkOrder(UnAssignEmployeeRequest request, UnitOfWork uow)
        {
            // Both the employee ids and the job id go into the criteria, so only those pairs are
            // found and each is registered for removal; an id with no assignment simply matches
            // nothing.
            var findCriteria = new FindEmployeeJobRequest { EmployeeIds = request.EmployeeIds, JobId = request.JobId };
            var employeeJobs = Repositories.EmployeeJobRepository.FindEmployeeJob(findCriteria).Records;
            var repo = Repositories.EmployeeJobRepository;
            foreach (var employeeJ in employeeJobs)
                uow.RegisterRemoved(employeeJ, repo);
        }

        private void UpdateProductInventories(IUnitOfWork uow, LineItem[] lineItems, IInvoice invoice)
        {
            // Inventory records are fetched for every product referenced by the invoice line
            // items.
            IList<ProductInventoryItem> inventories = GetInventories(lineItems); //Reserved product
            var logBusiness = ValroRen.ObjectFactory.Resolve<AuditLogBusiness>();

            foreach (var inventory in inventories)
            {
                // A line item with no ProductId compares as Guid.Empty, so it matches no inventory
                // record unless one has an empty Id. Several lines for the same product are each
                // subtracted in turn.
                var lineItemProduct = lineItems.Where(li => li.ProductId.GetValueOrDefault().Equals(inventory.Id));
                if (lineItemProduct.Any())
                {
                    foreach (var li in lineItemProduct)
                    {
                        //update qoh and qtyallocated
                        inventory.QoH = inventory.QoH - li.Quantity.GetValueOrDefault();
                        inventory.QtyAllocated = (inventory.QtyAllocated - li.Quantity.GetValueOrDefault());

                        // One audit entry per line item records quantity, unit and invoice number,
                        // linked to the inventory record and the invoice, and is registered in the
                        // same unit of work.
                        logBusiness.AuditLog(AuditLog.CreateNewAuditLog(string.Format("Item invoiced {0} {1}. INV# {2}", li.Quantity, li.Unit, invoice.InvoiceNumber), (int)TordeMex.AuditLogType.Invoice, inventory.Id, (int)TordeMex.ObjectType.ProductInventoryItem, invoice.Id), uow);
                    }
                }
            }

            var productBusiness = ValroRen.ObjectFactory.Resolve<ProductItemBusiness>();
            // Every fetched inventory record is passed on, including ones no line item changed.
            productBusiness.ProcessUpdateProductInventory(new UpdateProductInventoryRequest { Products = inventories.ToArray() }, uow); //Update inventory cache
        }

        private IList<ProductInventoryItem> GetInventories(ILineItem[] lineItems)
        {
            // Only line items with a ProductId contribute ids, and the same product may appear in
            // the array more than once.
            var findInventoryCriteria = new FindProductInventoryRequest { ProductIds = lineItems.Where(li => li.ProductId.HasValue).Select(li => li.ProductId.GetValueOrDefault()).ToArray() };

            return Repositories.ProductRepository.FindProductInventory(findInventoryCriteria).Records.ToList();
        }

        private Invoice ProcessConvertWorkOrderToInvoice(ConvertWorkOrderToInvoiceRequest request, IUnitOfWork uow)
        {
            // Stays null when no work order matches the id, and null is then returned to the
            // caller.
            Invoice invoice = null;
            var receiveRequest = new FindWorkOrderRequest { WorkOrderId = request.WorkOrderId };
            var workOrder = Repositories.WorkOrderRepository.FindWorkOrder(receiveRequest).Records.FirstOrDefault();
            if (workOrder != null)
            {
                // The found record is converted to a DTO and copied onto a second instance loaded
                // by GetWorkOrderToUpdate; that second instance is the one marked Completed,
                // registered as changed, and used as the source for the invoice.
                var dtoWorkOrder = Helper.Convert<IWorkOrder, WorkOrder>(workOrder);
                var updateableWorkOrder = GetWorkOrderToUpdate(dtoWorkOrder); //Other instance (not dirty)
                updateableWorkOrder.StatusId = (int)TordeMex.ItemStatus.Completed;
                uow.RegisterChanged(updateableWorkOrder, Repositories.WorkOrderRepository);

                // The invoice's header fields come from the updated work order, and its lines are
                // copied from the stored line items of that work order.
                invoice = Invoice.CreateNew(TordeMex.InvoiceType.Invoice);
                ConvertWorkOrderToInvoice(updateableWorkOrder, invoice);

                LineItem[] updateableLineItems = CopyWorkOrderLineItemsToInvoice(updateableWorkOrder, invoice);

                var lineItemBusiness = ValroRen.ObjectFactory.Resolve<LineItemBusiness>();
                // The add is made with UpdateInventory set to false; in this method inventory
                // quantities are changed only by the UpdateProductInventories call at the end.
                lineItemBusiness.ProcessAddLineItem(new AddLineItemRequest { LineItems = updateableLineItems, UpdateInventory = false }, uow, new List<ILineItem>());

                //Calculate invoice before saving
                var company = Repositories.CompanyRepository.GetCompany();
                // Lines are calculated first, the invoice header is then calculated from those
                // lines, and only after that is the invoice registered through InvoiceBusiness.
                CalculationHelper.CalculateLineItems(updateableLineItems, company.TaxRate);
                lineItemBusiness.CalculateInvoiceHeader(invoice, updateableLineItems, null);

                var processInvoice = ValroRen.ObjectFactory.Resolve<InvoiceBusiness>();
                processInvoice.ProcessAddInvoice(new AddInvoiceRequest { Invoice = invoice }, uow); //Save invoice

                // Inventory is adjusted after the invoice is registered, and the invoice's number
                // and Id appear in each audit entry.
                UpdateProductInventories(uow, updateableLineItems, invoice);
            }

            return invoice;
        }

        private void ConvertWorkOrderToInvoice(IWorkOrder workOrder, Invoice invoice)
        {
            // ContactId falls back to Guid.Empty when the work order has none. InvoiceTo is set to
            // the customer here and then overwritten further down with the work order's InvoiceTo,
            // so the latter is what the invoice keeps.
            invoice.ContactId = workOrder.ContactId.GetValueOrDefault();
            invoice.CustomerId = workOrder.CustomerId;
            invoice.InvoiceTo = workOrder.CustomerId;
            invoice.InvoiceDate = DateTime.Now;
            // The due date counts from the invoice date through the work order's payment term;
            // CalculateInvoiceDueDate falls back to the invoice date itself.
            invoice.DueDate = CalculateInvoiceDueDate(invoice.InvoiceDate, workOrder.PaymentTermId);

            invoice.InvoiceTo = workOrder.InvoiceTo;
            invoice.InsuranceClaimNumber = workOrder.InsuranceClaimNumber;
            invoice.Memo = workOrder.Memo;
            invoice.PaymentTermId = workOrder.PaymentTermId;
            invoice.Reference = workOrder.Reference;
            invoice.StatusId = (int)TordeMex.InvoiceStatus.Open;
            // Subtotal and TaxTotal start from the work order's figures, before
            // CalculateInvoiceHeader is called with this invoice.
            invoice.Subtotal = workOrder.Subtotal;
            invoice.TaxTotal = workOrder.TaxTotal;
            invoice.VehicleId = workOrder.VehicleId;
            // Each conversion draws a new invoice number from the invoice repository.
            invoice.InvoiceNumber = Repositories.InvoiceRepository.NextNumber();

            // WorkOrderId links the invoice back to the work order it was converted from.
            invoice.WorkOrderId = workOrder.Id;
        }

        private LineItem[] CopyWorkOrderLineItemsToInvoice(IWorkOrder workOrder, Invoice invoice)
        {
            // Line items belonging to the work order in Sequence order; the query is enumerated
            // once by the loop below.
            IOrderedQueryable<ILineItem> lineItems = Repositories.LineItemRepository.Find().Where(l => l.ActionId.Equals(workOrder.Id)).OrderBy(x => x.Sequence);
            List<LineItem> copyLineItems = new List<LineItem>();
            LineItem invoiceLineItem = null;
            foreach (ILineItem lineItem in lineItems)
            {
                // Each copy is a new LineItem filled from the stored one, then given a new Id,
                // moved to the invoice through ActionId, pointed back at its source through
                // RelatedLineItemId, marked as an invoice line, and cleared of TaxAmount before
                // calculation.
                invoiceLineItem = new LineItem();
                Helper.Convert<ILineItem, LineItem>(lineItem, invoiceLineItem);
                invoiceLineItem.Id = Guid.NewGuid();

                invoiceLineItem.ActionId = invoice.Id;
                invoiceLineItem.RelatedLineItemId = lineItem.Id;
                invoiceLineItem.LineItemType = (int)TordeMex.LineItemType.Invoice;
                invoiceLineItem.TaxAmount = null;
                copyLineItems.Add(invoiceLineItem);
                invoiceLineItem = null;
            }

            return copyLineItems.ToArray();
        }

        private DateTime CalculateInvoiceDueDate(DateTime startDate, Guid paymentTermId)
        {
            // The start date is the fallback: it comes back unchanged when the payment term id is
            // Guid.Empty or matches no stored term. Otherwise DueId is cast to
            // TordeMex.PaymentTermType and Helper.CalculateDueDate combines it with DaysDue.
            var dueDate = startDate;

            if (!paymentTermId.Equals(Guid.Empty))
            {
                var paymentTerm = Repositories.PaymentTermRepository.All().FirstOrDefault(x => x.Id == paymentTermId);

                if (paymentTerm != null)
                    dueDate = Helper.CalculateDueDate(startDate, (TordeMex.PaymentTermType)paymentTerm.DueId, paymentTerm.DaysDue);
            }

            return dueDate;
        }

        private BookingJobSummary[] GetBookingJobs(IEnumerable<WorkOrderSummary> workOrders)
        {
            // Converts each work order summary to a BookingJobSummary in input order; an empty
            // input gives an empty array.
            List<BookingJobSummary> jobs = new List<BookingJobSummary>();

            foreach (var job in workOrders)
            {
                var bookingJob = Helper.Convert<BookingJobSummary>(job);
                jobs.Add(bookingJob);
            }

            return jobs.ToArray();
        }

        private WorkOrder DuplicateWorkOrder(IWorkOrder workOrder)
        {
            // The Id from CreateNew is saved before Helper.Convert fills the object from the
            // source and restored afterwards, so the copy keeps its own Id rather than any Id the
            // conversion brought over.
            var newWorkOrder = WorkOrder.CreateNew();
            var fixedId = newWorkOrder.Id;
            Helper.Convert(workOrder, newWorkOrder);
            newWorkOrder.Id = fixedId;
            // The placeholder number and Open status make the copy start as a new open work order
            // whatever the source's number and status were.
            newWorkOrder.WorkOrderNumber = "<<Generated>>";
            newWorkOrder.StatusId = (int)TordeMex.ItemStatus.Open;
            return newWorkOrder;
        }

        private LineItem[] DuplicateWorkOrderLineItems(IWorkOrder source, IWorkOrder destination)
        {
            // Source line items are those whose ActionId is the source work order. Unlike the
            // template and invoice copies, no Sequence ordering is applied, and LineItemType and
            // TaxAmount are not reset here.
            var workOrderLineItems = Repositories.LineItemRepository.Find().Where(x => x.ActionId == source.Id);
            if (workOrderLineItems.Any())
            {
                var list = new List<LineItem>();
                foreach (var lineItem in workOrderLineItems)
                {
                    // Same Id handling as DuplicateWorkOrder: the CreateNew Id is restored after
                    // the conversion, and ActionId moves the copy onto the destination work order.
                    var item = LineItem.CreateNew();
                    Guid fixedId = item.Id;

                    Helper.Convert(lineItem, item);

                    item.Id = fixedId;
                    item.ActionId = destination.Id;

                    list.Add(item);
                }

                return list.ToArray();
            }

            // Null rather than an empty array signals that the source had no line items;
            // DuplicateWorkOrder checks for it before adding any.
            return null;
        }
    }
}
