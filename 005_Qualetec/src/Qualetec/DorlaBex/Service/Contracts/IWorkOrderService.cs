/*
 * Declares the WCF contract for work orders and what hangs off them. Work orders can be found,
 * summarised, added, updated, deleted, duplicated and converted to invoices. Templates can be
 * found, added, updated and deleted, and a work order can be created from one. Employees can be
 * assigned and unassigned, and employee jobs, work order statuses and bookings can be looked up.
 * Each operation takes a single request object and returns its own response type from the Common
 * namespaces.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IWorkOrderService
    {
        [OperationContract]
        ConvertWorkOrderToInvoiceResponse ConvertWorkOrderToInvoice(ConvertWorkOrderToInvoiceRequest request);

        [OperationContract]
        FindWorkOrderResponse FindWorkOrder(FindWorkOrderRequest request);

        [OperationContract]
        FindWorkOrderSummaryResponse FindWorkOrderSummary(FindWorkOrderSummaryRequest request);

        [OperationContract]
        FindEmployeeJobResponse FindEmployeeJob(FindEmployeeJobRequest request);

        [OperationContract]
        FindWorkOrderTemplateResponse FindWorkOrderTemplate(FindWorkOrderTemplateRequest request);

        [OperationContract]
        FindWorkOrderStatusResponse FindWorkOrderStatus(FindWorkOrderStatusRequest request);

        [OperationContract]
        AddWorkOrderResponse AddWorkOrder(AddWorkOrderRequest request);

        [OperationContract]
        AddWorkOrderTemplateResponse AddWorkOrderTemplate(AddWorkOrderTemplateRequest request);

        [OperationContract]
        CreateWorkOrderFromTemplateResponse CreateWorkOrderFromTemplate(CreateWorkOrderFromTemplateRequest request);

        [OperationContract]
        UpdateWorkOrderResponse UpdateWorkOrder(UpdateWorkOrderRequest request);

        [OperationContract]
        UpdateWorkOrderTempateResponse UpdateWorkOrderTemplate(UpdateWorkOrderTemplateRequest request);

        [OperationContract]
        DeleteWorkOrderResponse DeleteWorkOrder(DeleteWorkOrderRequest request);

        [OperationContract]
        DeleteWorkOrderTemplateResponse DeleteWorkOrderTemplate(DeleteWorkOrderTemplateRequest request);

        [OperationContract]
        AssignEmployeeResponse AssignEmployee(AssignEmployeeRequest request);

        [OperationContract]
        UnAssignEmployeeResponse UnAssignEmployee(UnAssignEmployeeRequest request);

        [OperationContract]
        FindBookingResponse FindBooking(FindBookingRequest request);

        [OperationContract]
        DuplicateWorkOrderResponse DuplicateWorkOrder(DuplicateWorkOrderRequest request);
    }
}
