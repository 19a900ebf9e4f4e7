/*
 * Declares work-order operations: finding work orders, summaries, employee jobs, templates,
 * statuses and bookings. It also covers adding, updating and deleting work orders and templates,
 * creating a work order from a template, duplicating a work order, assigning and unassigning
 * employees, and converting a work order to an invoice.
 */
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IWorkOrderBusiness
    {
        FindWorkOrderResponse FindWorkOrder(FindWorkOrderRequest request);
        FindWorkOrderSummaryResponse FindWorkOrderSummary(FindWorkOrderSummaryRequest request);
        FindEmployeeJobResponse FindEmployeeJob(FindEmployeeJobRequest request);
        FindWorkOrderTemplateResponse FindWorkOrderTemplate(FindWorkOrderTemplateRequest request);
        FindWorkOrderStatusResponse FindWorkOrderStatus(FindWorkOrderStatusRequest request);
        AddWorkOrderResponse AddWorkOrder(AddWorkOrderRequest request);
        AddWorkOrderTemplateResponse AddWorkOrderTemplate(AddWorkOrderTemplateRequest request);
        CreateWorkOrderFromTemplateResponse CreateWorkOrderFromTemplate(CreateWorkOrderFromTemplateRequest request);
        UpdateWorkOrderResponse UpdateWorkOrder(UpdateWorkOrderRequest request);
        UpdateWorkOrderTempateResponse UpdateWorkOrderTemplate(UpdateWorkOrderTemplateRequest request);
        DeleteWorkOrderResponse DeleteWorkOrder(DeleteWorkOrderRequest request);
        DeleteWorkOrderTemplateResponse DeleteWorkOrderTemplate(DeleteWorkOrderTemplateRequest request);
        AssignEmployeeResponse AssignEmployee(AssignEmployeeRequest request);
        UnAssignEmployeeResponse UnAssignEmployee(UnAssignEmployeeRequest request);
        ConvertWorkOrderToInvoiceResponse ConvertWorkOrderToInvoice(ConvertWorkOrderToInvoiceRequest request);
        FindBookingResponse FindBooking(FindBookingRequest request);
        DuplicateWorkOrderResponse DuplicateWorkOrder(DuplicateWorkOrderRequest request);
        /// <summary>
        /// The only member here that takes a unit of work; it returns nothing, unlike AddWorkOrder
        /// above, which returns a response.
        /// </summary>
        void ProcessAddWorkOrder(AddWorkOrderRequest request, IUnitOfWork uow);
    }
}
