/*
 * Exposes the receivable side of the application (customers, employees, contacts, notes, vehicles,
 * quotes, work orders, invoices and incoming payments) as one per-call WCF service that implements
 * ten contracts. Every operation is a one-line forward through BaseService.Execute to a business
 * service on BusinessServices. As a result, each call is session-checked before the business layer
 * runs, and any exception comes back as a failed response of the operation's own type. Several
 * operations share request and response types with AccountPayableService or DocumentService, so
 * the class that receives a call decides whether the customer or supplier side answers it. The
 * class keeps no fields, so no state is shared between calls here.
 */
using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service
{
    /// <summary>
    /// PerCall means WCF constructs a fresh instance for each request through the parameterless
    /// constructor, so instance fields could not carry data between operations.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class AccountReceivableService : BaseService,
          IAccountReceivableService
        , ICardService
        , ICustomerService
        , IEmployeeService
        , IContactService
        , INoteService
        , IVehicleService
        , IQuoteService
        , IWorkOrderService
        , IInvoiceService
    {
        public AccountReceivableService()
        {
        }

        #region IAccountReceivableService

        /// <summary>
        /// Payment operations in this region all go to BusinessServices.Invoice;
        /// AccountPayableService has FindPayment and FindPaymentSummary with the same types but
        /// answers them from BusinessServices.SupplierInvoice.
        /// </summary>
        public FindPaymentResponse FindPayment(FindPaymentRequest request)
        {
            return Execute(r => BusinessServices.Invoice.FindPayment(r), request);
        }

        public FindPaymentSummaryResponse FindPaymentSummary(FindPaymentSummaryRequest request)
        {
            return Execute(r => BusinessServices.Invoice.FindPaymentSummary(r), request);
        }

        /// <summary>
        /// The operation name ends in Summary while the request and response types do not; the
        /// business method uses the operation's name.
        /// </summary>
        public FindInvoiceDueResponse FindInvoiceDueSummary(FindInvoiceDueRequest request)
        {
            return Execute(r => BusinessServices.Invoice.FindInvoiceDueSummary(r), request);
        }

        /// <summary>
        /// The operation name and the business method differ: this calls FindInvoicePaymentSummary,
        /// so the FindInvoicePaymentResponse is whatever that summary method returns.
        /// </summary>
        public FindInvoicePaymentResponse FindInvoicePayment(FindInvoicePaymentRequest request)
        {
            return Execute(r => BusinessServices.Invoice.FindInvoicePaymentSummary(r), request);
        }

        /// <summary>
        /// Receiving a payment is one business call; if it throws, Execute returns Success = false
        /// with the exception message, and nothing at this layer retries the call or undoes work
        /// done before the throw.
        /// </summary>
        public ReceivePaymentResponse ReceivePayment(ReceivePaymentRequest request)
        {
            return Execute(r => BusinessServices.Invoice.ReceivePayment(r), request);
        }

        /// <summary>
        /// Same contract types as AccountPayableService.IssuePayment, but routed to
        /// BusinessServices.Invoice.
        /// </summary>
        public IssuePaymentResponse IssuePayment(IssuePaymentRequest request)
        {
            return Execute(r => BusinessServices.Invoice.IssuePayment(r), request);
        }

        /// <summary>
        /// Same contract types as the payable UpdatePayment, answered here by
        /// BusinessServices.Invoice.
        /// </summary>
        public UpdatePaymentResponse UpdatePayment(UpdatePaymentRequest request)
        {
            return Execute(r => BusinessServices.Invoice.UpdatePayment(r), request);
        }

        /// <summary>
        /// Forwarded to BusinessServices.Invoice.VoidPayment; AccountPayableService exposes no void
        /// operation for payments.
        /// </summary>
        public VoidPaymentResponse VoidPayment(VoidPaymentRequest request)
        {
            return Execute(r => BusinessServices.Invoice.VoidPayment(r), request);
        }

        #endregion

        #region ICustomerService

        /// <summary>
        /// Customer lookups and edits go to CustomerBusinessService.
        /// </summary>
        public FindCustomerResponse FindCustomer(FindCustomerRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.FindCustomer(r), request);
        }

        public FindCustomerSummaryResponse FindCustomerSummary(FindCustomerSummaryRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.FindCustomerSummary(r), request);
        }

        /// <summary>
        /// Keeps the generic name FindEntitySummaryName, while the supplier, employee and contact
        /// versions carry the entity in their names; all four take FindEntitySummaryNameRequest.
        /// </summary>
        public FindEntitySummaryNameResponse FindEntitySummaryName(FindEntitySummaryNameRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.FindEntitySummaryName(r), request);
        }

        public AddCustomerResponse AddCustomer(AddCustomerRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.AddCustomer(r), request);
        }

        public UpdateCustomerResponse UpdateCustomer(UpdateCustomerRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.UpdateCustomer(r), request);
        }

        /// <summary>
        /// Deletion is a single business call; any check for the customer's linked records is left
        /// to CustomerBusinessService.
        /// </summary>
        public DeleteCustomerResponse DeleteCustomer(DeleteCustomerRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.DeleteCustomer(r), request);
        }

        /// <summary>
        /// Payment-term operations sit in the customer region but are handled by
        /// PaymentTermBusinessService.
        /// </summary>
        public FindPaymentTermResponse FindPaymentTerm(FindPaymentTermRequest request)
        {
            return Execute(r => BusinessServices.PaymentTermBusinessService.FindPaymentTerm(r), request);
        }

        public AddPaymentTermResponse AddPaymentTerm(AddPaymentTermRequest request)
        {
            return Execute(r => BusinessServices.PaymentTermBusinessService.AddPaymentTerm(r), request);
        }

        public UpdatePaymentTermResponse UpdatePaymentTerm(UpdatePaymentTermRequest request)
        {
            return Execute(r => BusinessServices.PaymentTermBusinessService.UpdatePaymentTerm(r), request);
        }

        /// <summary>
        /// Despite the name DeletePayment, the request and response are payment-term types and the
        /// call goes to PaymentTermBusinessService.DeletePayment; it is separate from VoidPayment,
        /// which goes to BusinessServices.Invoice.
        /// </summary>
        public DeletePaymentTermResponse DeletePayment(DeletePaymentTermRequest request)
        {
            return Execute(r => BusinessServices.PaymentTermBusinessService.DeletePayment(r), request);
        }

        /// <summary>
        /// The whole import arrives as one request, so the session is checked once per import call
        /// rather than once per imported record.
        /// </summary>
        public ImportCustomerResponse ImportCustomer(ImportCustomerRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.ImportCustomer(r), request);
        }

        /// <summary>
        /// Customer-side counterpart of the supplier FindOutStandingTransaction in
        /// AccountPayableService, which takes the same types.
        /// </summary>
        public FindOutStandingTransactionResponse FindOutStandingTransaction(FindOutStandingTransactionRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.FindOutStandingTransaction(r), request);
        }

        /// <summary>
        /// Declared in the customer region but answered by BusinessServices.Invoice; like
        /// ImportCustomer, it has one session check per request.
        /// </summary>
        public ImportInvoiceResponse ImportInvoice(ImportInvoiceRequest request)
        {
            return Execute(r => BusinessServices.Invoice.ImportInvoice(r), request);
        }

        /// <summary>
        /// Merging is one business call, and Execute adds no transaction around it, so whether a
        /// failed merge leaves partial changes depends entirely on CustomerBusinessService.
        /// </summary>
        public MergeCustomerResponse MergeCustomer(MergeCustomerRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.MergeCustomer(r), request);
        }

        #endregion

        #region IEmployeeService

        /// <summary>
        /// Employee operations go to EmployeeBusinessService.
        /// </summary>
        public FindEmployeeResponse FindEmployee(FindEmployeeRequest request)
        {
            return Execute(r => BusinessServices.EmployeeBusinessService.FindEmployee(r), request);
        }

        /// <summary>
        /// Takes the same FindEntitySummaryNameRequest as the customer, contact and supplier name
        /// lookups, but is answered by EmployeeBusinessService.
        /// </summary>
        public FindEntitySummaryNameResponse FindEmployeeNameSummary(FindEntitySummaryNameRequest request)
        {
            return Execute(r => BusinessServices.EmployeeBusinessService.FindEmployeeNameSummary(r), request);
        }

        public AddEmployeeResponse AddEmployee(AddEmployeeRequest request)
        {
            return Execute(r => BusinessServices.EmployeeBusinessService.AddEmployee(r), request);
        }

        public UpdateEmployeeResponse UpdateEmployee(UpdateEmployeeRequest request)
        {
            return Execute(r => BusinessServices.EmployeeBusinessService.UpdateEmployee(r), request);
        }

        /// <summary>
        /// Sits in the employee region but calls CustomerBusinessService.FindFinanceSummary; the
        /// supplier version of this operation is in AccountPayableService.
        /// </summary>
        public FindFinanceSummaryResponse FindFinanceSummary(FindFinanceSummaryRequest request)
        {
            return Execute(r => BusinessServices.CustomerBusinessService.FindFinanceSummary(r), request);
        }

        public DeleteEmployeeResponse DeleteEmployee(DeleteEmployeeRequest request)
        {
            return Execute(r => BusinessServices.EmployeeBusinessService.DeleteEmployee(r), request);
        }

        #endregion

        #region IContactService

        /// <summary>
        /// Contact operations go to ContactBusinessService.
        /// </summary>
        public FindContactResponse FindContact(FindContactRequest request)
        {
            return Execute(r => BusinessServices.ContactBusinessService.FindContact(r), request);
        }

        /// <summary>
        /// Another user of FindEntitySummaryNameRequest, answered here by ContactBusinessService.
        /// </summary>
        public FindEntitySummaryNameResponse FindContactNameSummary(FindEntitySummaryNameRequest request)
        {
            return Execute(r => BusinessServices.ContactBusinessService.FindContactNameSummary(r), request);
        }

        public AddContactResponse AddContact(AddContactRequest request)
        {
            return Execute(r => BusinessServices.ContactBusinessService.AddContact(r), request);
        }

        public UpdateContactResponse UpdateContact(UpdateContactRequest request)
        {
            return Execute(r => BusinessServices.ContactBusinessService.UpdateContact(r), request);
        }

        public DeleteContactResponse DeleteContact(DeleteContactRequest request)
        {
            return Execute(r => BusinessServices.ContactBusinessService.DeleteContact(r), request);
        }

        #endregion

        #region INoteService

        /// <summary>
        /// DocumentService implements INoteService with the same routing, so a note reached through
        /// either service is handled by the same NoteBusinessService methods.
        /// </summary>
        public FindNoteResponse FindNote(FindNoteRequest request)
        {
            return Execute(r => BusinessServices.NoteBusinessService.FindNote(r), request);
        }

        public FindNoteSummaryResponse FindNoteSummary(FindNoteSummaryRequest request)
        {
            return Execute(r => BusinessServices.NoteBusinessService.FindNoteSummary(r), request);
        }

        /// <summary>
        /// Only SaveNote and DeleteNote write notes in this contract region; there are no separate
        /// add or update operations.
        /// </summary>
        public SaveNoteResponse SaveNote(SaveNoteRequest request)
        {
            return Execute(r => BusinessServices.NoteBusinessService.SaveNote(r), request);
        }

        public DeleteNoteResponse DeleteNote(DeleteNoteRequest request)
        {
            return Execute(r => BusinessServices.NoteBusinessService.DeleteNote(r), request);
        }

        #endregion

        #region IVehicleService

        /// <summary>
        /// Vehicle operations, including makes and models, all go to VehicleBusinessService.
        /// </summary>
        public FindVehicleResponse FindVehicle(FindVehicleRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.FindVehicle(r), request);
        }

        /// <summary>
        /// Forwarded unchanged; whatever data source it reads is reached inside
        /// VehicleBusinessService, still behind the session check.
        /// </summary>
        public GetNZTAVehicleResponse GetNZTAVehicle(GetNZTAVehicleRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.GetNZTAVehicle(r), request);
        }

        public FindVehicleSummaryResponse FindVehicleSummary(FindVehicleSummaryRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.FindVehicleSummary(r), request);
        }

        /// <summary>
        /// Unlike the customer, employee and contact name lookups, this one has its own request and
        /// response types instead of FindEntitySummaryNameRequest.
        /// </summary>
        public FindVehicleNameSummaryResponse FindVehicleNameSummary(FindVehicleNameSummaryRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.FindVehicleNameSummary(r), request);
        }

        /// <summary>
        /// Makes and models have find, add and update operations here but no delete operation.
        /// </summary>
        public FindVehicleMakeResponse FindVehicleMake(FindVehicleMakeRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.FindVehicleMake(r), request);
        }

        public FindVehicleModelResponse FindVehicleModel(FindVehicleModelRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.FindVehicleModel(r), request);
        }

        public AddVehicleResponse AddVehicle(AddVehicleRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.AddVehicle(r), request);
        }

        public UpdateVehicleResponse UpdateVehicle(UpdateVehicleRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.UpdateVehicle(r), request);
        }

        /// <summary>
        /// Deleting a vehicle is one business call with no check at this layer for quotes or work
        /// orders that refer to it.
        /// </summary>
        public DeleteVehicleResponse DeleteVehicle(DeleteVehicleRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.DeleteVehicle(r), request);
        }

        public AddVehicleModelResponse AddVehicleModel(AddVehicleModelRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.AddVehicleModel(r), request);
        }

        public UpdateVehicleModelResponse UpdateVehicleModel(UpdateVehicleModelRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.UpdateVehicleModel(r), request);
        }

        public AddVehicleMakeResponse AddVehicleMake(AddVehicleMakeRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.AddVehicleMake(r), request);
        }

        public UpdateVehicleMakeResponse UpdateVehicleMake(UpdateVehicleMakeRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.UpdateVehicleMake(r), request);
        }

        /// <summary>
        /// Like ImportCustomer, one session check covers the whole import request.
        /// </summary>
        public ImportVehicleResponse ImportVehicle(ImportVehicleRequest request)
        {
            return Execute(r => BusinessServices.VehicleBusinessService.ImportVehicle(r), request);
        }

        #endregion

        #region IQuoteService

        /// <summary>
        /// Quote and quote-template operations go to QuoteBusinessService.
        /// </summary>
        public FindQuoteResponse FindQuote(FindQuoteRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.FindQuote(r), request);
        }

        public FindQuoteSummaryResponse FindQuoteSummary(FindQuoteSummaryRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.FindQuoteSummary(r), request);
        }

        public FindQuoteTemplateResponse FindQuoteTemplate(FindQuoteTemplateRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.FindQuoteTemplate(r), request);
        }

        public AddQuoteResponse AddQuote(AddQuoteRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.AddQuote(r), request);
        }

        public AddQuoteTemplateResponse AddQuoteTemplate(AddQuoteTemplateRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.AddQuoteTemplate(r), request);
        }

        /// <summary>
        /// Creating from a template, accepting, rejecting and duplicating are each single business
        /// calls. This layer enforces no order between them, so whether, for example, an accepted
        /// quote may later be rejected is decided only by QuoteBusinessService.
        /// </summary>
        public CreateQuoteFromTemplateResponse CreateQuoteFromTemplate(CreateQuoteFromTemplateRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.CreateQuoteFromTemplate(r), request);
        }

        public UpdateQuoteResponse UpdateQuote(UpdateQuoteRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.UpdateQuote(r), request);
        }

        public UpdateQuoteTempateResponse UpdateQuoteTemplate(UpdateQuoteTemplateRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.UpdateQuoteTemplate(r), request);
        }

        /// <summary>
        /// Quotes and quote templates are deleted through separate operations and separate business
        /// methods.
        /// </summary>
        public DeleteQuoteResponse DeleteQuote(DeleteQuoteRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.DeleteQuote(r), request);
        }

        public DeleteQuoteTemplateResponse DeleteQuoteTemplate(DeleteQuoteTemplateRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.DeleteQuoteTemplate(r), request);
        }

        public AcceptQuoteResponse AcceptQuote(AcceptQuoteRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.AcceptQuote(r), request);
        }

        public RejectQuoteResponse RejectQuote(RejectQuoteRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.RejectQuote(r), request);
        }

        public DuplicateQuoteResponse DuplicateQuote(DuplicateQuoteRequest request)
        {
            return Execute(r => BusinessServices.QuoteBusinessService.DuplicateQuote(r), request);
        }

        #endregion

        #region IWorkOrderService

        /// <summary>
        /// Handled by BusinessServices.WorkOrder rather than BusinessServices.Invoice, the same
        /// arrangement as ConvertPurchaseOrderToSupplierInvoice on the payable side.
        /// </summary>
        public ConvertWorkOrderToInvoiceResponse ConvertWorkOrderToInvoice(ConvertWorkOrderToInvoiceRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.ConvertWorkOrderToInvoice(r), request);
        }

        /// <summary>
        /// Work-order, booking and assignment operations below all go to
        /// BusinessServices.WorkOrder.
        /// </summary>
        public FindWorkOrderResponse FindWorkOrder(FindWorkOrderRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.FindWorkOrder(r), request);
        }

        public FindWorkOrderSummaryResponse FindWorkOrderSummary(FindWorkOrderSummaryRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.FindWorkOrderSummary(r), request);
        }

        /// <summary>
        /// Employee job lookups come from the work-order business service, not
        /// EmployeeBusinessService.
        /// </summary>
        public FindEmployeeJobResponse FindEmployeeJob(FindEmployeeJobRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.FindEmployeeJob(r), request);
        }

        public FindWorkOrderTemplateResponse FindWorkOrderTemplate(FindWorkOrderTemplateRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.FindWorkOrderTemplate(r), request);
        }

        /// <summary>
        /// Status lookup is a separate operation from FindWorkOrder and goes to its own business
        /// method.
        /// </summary>
        public FindWorkOrderStatusResponse FindWorkOrderStatus(FindWorkOrderStatusRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.FindWorkOrderStatus(r), request);
        }

        public AddWorkOrderResponse AddWorkOrder(AddWorkOrderRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.AddWorkOrder(r), request);
        }

        public AddWorkOrderTemplateResponse AddWorkOrderTemplate(AddWorkOrderTemplateRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.AddWorkOrderTemplate(r), request);
        }

        /// <summary>
        /// Same template pattern as quotes and invoices: find, add, update, delete and
        /// create-from-template.
        /// </summary>
        public CreateWorkOrderFromTemplateResponse CreateWorkOrderFromTemplate(CreateWorkOrderFromTemplateRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.CreateWorkOrderFromTemplate(r), request);
        }

        public UpdateWorkOrderResponse UpdateWorkOrder(UpdateWorkOrderRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.UpdateWorkOrder(r), request);
        }

        public UpdateWorkOrderTempateResponse UpdateWorkOrderTemplate(UpdateWorkOrderTemplateRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.UpdateWorkOrderTemplate(r), request);
        }

        public DeleteWorkOrderResponse DeleteWorkOrder(DeleteWorkOrderRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.DeleteWorkOrder(r), request);
        }

        public DeleteWorkOrderTemplateResponse DeleteWorkOrderTemplate(DeleteWorkOrderTemplateRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.DeleteWorkOrderTemplate(r), request);
        }

        /// <summary>
        /// Assigning and unassigning are separate calls, and nothing here checks the current
        /// assignment first, so duplicate or missing assignments are handled only by the business
        /// layer.
        /// </summary>
        public AssignEmployeeResponse AssignEmployee(AssignEmployeeRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.AssignEmployee(r), request);
        }

        public UnAssignEmployeeResponse UnAssignEmployee(UnAssignEmployeeRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.UnAssignEmployee(r), request);
        }

        /// <summary>
        /// Bookings have only a find operation in this class, and BusinessServices.WorkOrder
        /// answers it.
        /// </summary>
        public FindBookingResponse FindBooking(FindBookingRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.FindBooking(r), request);
        }

        public DuplicateWorkOrderResponse DuplicateWorkOrder(DuplicateWorkOrderRequest request)
        {
            return Execute(r => BusinessServices.WorkOrder.DuplicateWorkOrder(r), request);
        }

        #endregion

        #region IInvoiceService

        /// <summary>
        /// Invoice and invoice-template operations go to BusinessServices.Invoice.
        /// </summary>
        public FindInvoiceResponse FindInvoice(FindInvoiceRequest request)
        {
            return Execute(r => BusinessServices.Invoice.FindInvoice(r), request);
        }

        public FindInvoiceSummaryResponse FindInvoiceSummary(FindInvoiceSummaryRequest request)
        {
            return Execute(r => BusinessServices.Invoice.FindInvoiceSummary(r), request);
        }

        public AddInvoiceResponse AddInvoice(AddInvoiceRequest request)
        {
            return Execute(r => BusinessServices.Invoice.AddInvoice(r), request);
        }

        /// <summary>
        /// Shares its types with AccountPayableService.CreateCreditNote, which uses
        /// BusinessServices.SupplierInvoice instead.
        /// </summary>
        public CreateCreditNoteResponse CreateCreditNote(CreateCreditNoteRequest request)
        {
            return Execute(r => BusinessServices.Invoice.CreateCreditNote(r), request);
        }

        public UpdateInvoiceResponse UpdateInvoice(UpdateInvoiceRequest request)
        {
            return Execute(r => BusinessServices.Invoice.UpdateInvoice(r), request);
        }

        /// <summary>
        /// Invoices can be deleted or voided; these are distinct business calls, and this class
        /// does not choose between them.
        /// </summary>
        public DeleteInvoiceResponse DeleteInvoice(DeleteInvoiceRequest request)
        {
            return Execute(r => BusinessServices.Invoice.DeleteInvoice(r), request);
        }

        public VoidInvoiceResponse VoidInvoice(VoidInvoiceRequest request)
        {
            return Execute(r => BusinessServices.Invoice.VoidInvoice(r), request);
        }

        /// <summary>
        /// Forwarded as a single call to BusinessServices.Invoice; nothing at this layer checks
        /// that the customer exists before linking.
        /// </summary>
        public LinkInvoiceToCustomerResponse LinkInvoiceToCustomer(LinkInvoiceToCustomerRequest request)
        {
            return Execute(r => BusinessServices.Invoice.LinkInvoiceToCustomer(r), request);
        }

        public FindInvoiceTemplateResponse FindInvoiceTemplate(FindInvoiceTemplateRequest request)
        {
            return Execute(r => BusinessServices.Invoice.FindInvoiceTemplate(r), request);
        }

        public AddInvoiceTemplateResponse AddInvoiceTemplate(AddInvoiceTemplateRequest request)
        {
            return Execute(r => BusinessServices.Invoice.AddInvoiceTemplate(r), request);
        }

        public UpdateInvoiceTempateResponse UpdateInvoiceTemplate(UpdateInvoiceTemplateRequest request)
        {
            return Execute(r => BusinessServices.Invoice.UpdateInvoiceTemplate(r), request);
        }

        public DeleteInvoiceTemplateResponse DeleteInvoiceTemplate(DeleteInvoiceTemplateRequest request)
        {
            return Execute(r => BusinessServices.Invoice.DeleteInvoiceTemplate(r), request);
        }

        /// <summary>
        /// Completes the invoice-template set that mirrors the quote and work-order templates.
        /// </summary>
        public CreateInvoiceFromTemplateResponse CreateInvoiceFromTemplate(CreateInvoiceFromTemplateRequest request)
        {
            return Execute(r => BusinessServices.Invoice.CreateInvoiceFromTemplate(r), request);
        }

        /// <summary>
        /// Different from FindInvoicePayment above, which goes to FindInvoicePaymentSummary; this
        /// one calls FindReceivedInvoicePayment.
        /// </summary>
        public FindReceivedInvoicePaymentResponse FindReceivedInvoicePayment(FindReceivedInvoicePaymentRequest request)
        {
            return Execute(r => BusinessServices.Invoice.FindReceivedInvoicePayment(r), request);
        }

        /// <summary>
        /// Quotes, work orders and invoices each have their own duplicate operation on their own
        /// business service.
        /// </summary>
        public DuplicateInvoiceResponse DuplicateInvoice(DuplicateInvoiceRequest request)
        {
            return Execute(r => BusinessServices.Invoice.DuplicateInvoice(r), request);
        }

        #endregion
    }
}
