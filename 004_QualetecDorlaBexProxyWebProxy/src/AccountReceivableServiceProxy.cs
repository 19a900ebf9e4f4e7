/*
 * Client-side proxy that exposes payment, customer, employee, vehicle, contact, note, quote, work
 * order and invoice operations through one object that implements all of the listed service
 * interfaces. Every operation takes the same path. The public method wraps a call on an
 * IAccountReceivableServiceChannel in an anonymous delegate and passes that delegate, with the
 * same request, to the inherited Execute. It then returns Execute's result unchanged. Besides the
 * request, the only state this class touches is the base class's SessionId, written through
 * UserSessionId, and the endpoint setting that GetWebServiceConfig returns.
 */
using System;
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    /// <summary>
    /// Callers can hold this one instance through any of the listed interfaces and still reach the
    /// same channel type. The generic argument to ServiceProxyBase fixes
    /// IAccountReceivableServiceChannel as the type that every delegate in this class receives. No
    /// method here keeps a channel in a field; each one only describes which channel call to make.
    /// </summary>
    public class AccountReceivableServiceProxy : ServiceProxyBase<IAccountReceivableServiceChannel>, 
        IAccountReceivableService,ICardService,ICustomerService,IEmployeeService,
        IContactService,INoteService, IVehicleService, IQuoteService, IWorkOrderService, IInvoiceService, ISession
    {
        #region Constructor


        /// <summary>
        /// Forwards all four arguments unchanged to ServiceProxyBase and does nothing else. How the
        /// session id, machine name, port and protocol type are used depends entirely on the base.
        /// protocolType is a plain int and is not range-checked here.
        /// </summary>
        public AccountReceivableServiceProxy(Guid userSessionId, string machineName, System.Int32 port, int protocolType) : base(userSessionId, machineName, port, protocolType)
        {
        }

        /// <summary>
        /// Write-only: there is a setter and no getter, so callers can replace the base class's
        /// SessionId after construction but cannot read it back through this property.
        /// </summary>
        public Guid UserSessionId
        {
            set { SessionId = value; }
        }

        #endregion Constructor

        /// <summary>
        /// Supplies this proxy's endpoint setting from
        /// WebServiceConfiguration.AccountReceivable_WebService_Uri. Because this is an override,
        /// the base class decides when the value is read. Pointing the proxy at another service
        /// means changing only this return value.
        /// </summary>
        protected override string GetWebServiceConfig()
        {
            return WebServiceConfiguration.AccountReceivable_WebService_Uri;
        }

        #region IAccountReceivableService Members

        /// <summary>
        /// Trace of one call: FindPayment(r) builds a delegate that, given a channel c, returns
        /// c.FindPayment(r). Execute&lt;FindPaymentRequest, FindPaymentResponse&gt; receives that
        /// delegate and r, and whatever Execute returns goes back to the caller. The anonymous
        /// delegate captures the request parameter, so the object sent over the channel is the same
        /// object passed as Execute's second argument.
        /// </summary>
        public FindPaymentResponse FindPayment(FindPaymentRequest request)
        {
            // The two type arguments make the compiler check that the channel method returns
            // FindPaymentResponse. A change to a contract's response type therefore breaks this
            // line at compile time instead of at run time. The same check applies to every Execute
            // call below.
            return Execute<FindPaymentRequest, FindPaymentResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindPayment(request); }, request);
        }

        /// <summary>
        /// There is no null check or try/catch here. A null request reaches both the delegate and
        /// Execute as is, and any exception Execute throws goes straight to the caller. Every
        /// operation in this class behaves the same way.
        /// </summary>
        public FindPaymentSummaryResponse FindPaymentSummary(FindPaymentSummaryRequest request)
        {
            return Execute<FindPaymentSummaryRequest, FindPaymentSummaryResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindPaymentSummary(request); }, request);
        }

        /// <summary>
        /// The public and channel names end in Summary, while the request and response types are
        /// FindInvoiceDueRequest and FindInvoiceDueResponse without that word. Search by both names
        /// when tracing this operation.
        /// </summary>
        public FindInvoiceDueResponse FindInvoiceDueSummary(FindInvoiceDueRequest request)
        {
           return Execute<FindInvoiceDueRequest, FindInvoiceDueResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindInvoiceDueSummary(request); }, request); 
        }
        
        /// <summary>
        /// Forwards to the channel's FindInvoicePayment. This is a separate operation from
        /// FindReceivedInvoicePayment further down, with its own request and response types.
        /// </summary>
        public FindInvoicePaymentResponse FindInvoicePayment(FindInvoicePaymentRequest request)
        {
            return Execute<FindInvoicePaymentRequest, FindInvoicePaymentResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindInvoicePayment(request); }, request);
        }

        /// <summary>
        /// ReceivePayment and IssuePayment go to separate channel operations with distinct request
        /// and response types. Apart from Execute, this class shares no code between them.
        /// </summary>
        public ReceivePaymentResponse ReceivePayment(ReceivePaymentRequest request)
        {
            return Execute<ReceivePaymentRequest, ReceivePaymentResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.ReceivePayment(request); }, request);
        }

        public IssuePaymentResponse IssuePayment(IssuePaymentRequest request)
        {
            return Execute<IssuePaymentRequest, IssuePaymentResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.IssuePayment(request); }, request);
        }

        /// <summary>
        /// Forwards an UpdatePaymentRequest as is. Any validation of the payment's fields happens
        /// outside this method.
        /// </summary>
        public UpdatePaymentResponse UpdatePayment(UpdatePaymentRequest request)
        {
            return Execute<UpdatePaymentRequest, UpdatePaymentResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdatePayment(request); }, request);
        }

        /// <summary>
        /// VoidPayment is its own channel operation, not an UpdatePayment call with altered data.
        /// Moving between the two requires a different request type.
        /// </summary>
        public VoidPaymentResponse VoidPayment(VoidPaymentRequest request)
        {
            return Execute<VoidPaymentRequest, VoidPaymentResponse>(
                delegate (IAccountReceivableServiceChannel c) { return c.VoidPayment(request); }, request);
        }

        #endregion

        #region ICustomerService
        /// <summary>
        /// The first customer operation. Together with FindCustomerSummary and
        /// FindEntitySummaryName it gives three read operations over customers, each with its own
        /// channel call.
        /// </summary>
        public FindCustomerResponse FindCustomer(FindCustomerRequest request)
        {
            return Execute<FindCustomerRequest, FindCustomerResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindCustomer(request); }, request);
        }

        /// <summary>
        /// Uses its own FindCustomerSummaryRequest and FindCustomerSummaryResponse pair, unlike the
        /// entity name summary below.
        /// </summary>
        public FindCustomerSummaryResponse FindCustomerSummary(FindCustomerSummaryRequest request)
        {
            return Execute<FindCustomerSummaryRequest, FindCustomerSummaryResponse>(
                     delegate(IAccountReceivableServiceChannel c) { return c.FindCustomerSummary(request); }, request);
        }

        /// <summary>
        /// FindEntitySummaryNameRequest and FindEntitySummaryNameResponse are also used by
        /// FindEmployeeNameSummary and FindContactNameSummary. Each of the three forwards to a
        /// different channel operation, so the same request object type can be sent to any of them.
        /// </summary>
        public FindEntitySummaryNameResponse FindEntitySummaryName(FindEntitySummaryNameRequest request)
        {
            return Execute<FindEntitySummaryNameRequest, FindEntitySummaryNameResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindEntitySummaryName(request); }, request);
        }

        /// <summary>
        /// AddCustomer, UpdateCustomer and DeleteCustomer each send their own request type. Nothing
        /// here links a response from one to the request of the next; callers carry any identifiers
        /// across themselves.
        /// </summary>
        public AddCustomerResponse AddCustomer(AddCustomerRequest request)
        {
            return Execute<AddCustomerRequest, AddCustomerResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddCustomer(request); }, request);
        }

        public UpdateCustomerResponse UpdateCustomer(UpdateCustomerRequest request)
        {
            return Execute<UpdateCustomerRequest, UpdateCustomerResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateCustomer(request); }, request);
        }

        public DeleteCustomerResponse DeleteCustomer(DeleteCustomerRequest request)
        {
            return Execute<DeleteCustomerRequest, DeleteCustomerResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteCustomer(request); }, request);
        }

        /// <summary>
        /// The payment-term operations sit with the customer operations in this class but use their
        /// own PaymentTerm request and response types.
        /// </summary>
        public FindPaymentTermResponse FindPaymentTerm(FindPaymentTermRequest request)
        {
            return Execute<FindPaymentTermRequest, FindPaymentTermResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindPaymentTerm(request); }, request);
        }

        public AddPaymentTermResponse AddPaymentTerm(AddPaymentTermRequest request)
        {
            return Execute<AddPaymentTermRequest, AddPaymentTermResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddPaymentTerm(request); }, request);
        }

        public UpdatePaymentTermResponse UpdatePaymentTerm(UpdatePaymentTermRequest request)
        {
            return Execute<UpdatePaymentTermRequest, UpdatePaymentTermResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdatePaymentTerm(request); }, request);
        }

        /// <summary>
        /// Its request and response are the payment-term types, the same family as FindPaymentTerm,
        /// AddPaymentTerm and UpdatePaymentTerm, even though the method and the channel operation
        /// it calls are both named DeletePayment.
        /// </summary>
        public DeletePaymentTermResponse DeletePayment(DeletePaymentTermRequest request)
        {
            return Execute<DeletePaymentTermRequest, DeletePaymentTermResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeletePayment(request); }, request);
        }

        #endregion

        #region IEmployeeService Members

        /// <summary>
        /// The employee operations follow the same add, update, find and delete pattern as
        /// customers, each forwarded to the matching channel method.
        /// </summary>
        public FindEmployeeResponse FindEmployee(FindEmployeeRequest request)
        {
            return Execute<FindEmployeeRequest, FindEmployeeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindEmployee(request); }, request);
        }

        /// <summary>
        /// Takes the shared FindEntitySummaryNameRequest and returns the shared response type, but
        /// calls the channel's FindEmployeeNameSummary rather than FindEntitySummaryName.
        /// </summary>
        public FindEntitySummaryNameResponse FindEmployeeNameSummary(FindEntitySummaryNameRequest request)
        {
            return Execute<FindEntitySummaryNameRequest, FindEntitySummaryNameResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindEmployeeNameSummary(request); }, request);
        }

        public AddEmployeeResponse AddEmployee(AddEmployeeRequest request)
        {
            return Execute<AddEmployeeRequest, AddEmployeeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddEmployee(request); }, request);
        }

        public UpdateEmployeeResponse UpdateEmployee(UpdateEmployeeRequest request)
        {
            return Execute<UpdateEmployeeRequest, UpdateEmployeeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateEmployee(request); }, request);
        }


        /// <summary>
        /// Sits in the employee region but forwards to the channel's FindFinanceSummary with its
        /// own FindFinanceSummaryRequest and FindFinanceSummaryResponse types.
        /// </summary>
        public FindFinanceSummaryResponse FindFinanceSummary(FindFinanceSummaryRequest request)
        {
            return Execute<FindFinanceSummaryRequest, FindFinanceSummaryResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindFinanceSummary(request); }, request);
        }
        #endregion

        #region ICustomerService Members

        /// <summary>
        /// #region blocks only group lines in the editor. The split and repeated regions in this
        /// class change nothing about which interface a method satisfies, because that is decided
        /// by matching name and signature.
        /// </summary>
        public ImportCustomerResponse ImportCustomer(ImportCustomerRequest request)
        {
            return Execute<ImportCustomerRequest, ImportCustomerResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.ImportCustomer(request); }, request);
        }

        #endregion

        #region IEmployeeService Members


        /// <summary>
        /// Completes the employee operations started above; it is grouped here only by region.
        /// </summary>
        public DeleteEmployeeResponse DeleteEmployee(DeleteEmployeeRequest request)
        {
            return Execute<DeleteEmployeeRequest, DeleteEmployeeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteEmployee(request); }, request);
        }
        #endregion

        #region IVehicleService Members

        /// <summary>
        /// The vehicle operations cover vehicles and their makes and models. Each kind has its own
        /// request and response types and its own channel method.
        /// </summary>
        public FindVehicleResponse FindVehicle(FindVehicleRequest request)
        {
            return Execute<FindVehicleRequest, FindVehicleResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindVehicle(request); }, request);
        }

        /// <summary>
        /// Named with Get rather than Find and uses its own GetNZTAVehicleRequest and
        /// GetNZTAVehicleResponse pair. It is forwarded exactly like the Find operations.
        /// </summary>
        public GetNZTAVehicleResponse GetNZTAVehicle(GetNZTAVehicleRequest request)
        {
            return Execute<GetNZTAVehicleRequest, GetNZTAVehicleResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.GetNZTAVehicle(request); }, request);
        }

        public FindVehicleSummaryResponse FindVehicleSummary(FindVehicleSummaryRequest request)
        {
            return Execute<FindVehicleSummaryRequest, FindVehicleSummaryResponse>(
                 delegate(IAccountReceivableServiceChannel c) { return c.FindVehicleSummary(request); }, request);
        }

        /// <summary>
        /// Unlike the employee and contact name summaries, vehicles use their own
        /// FindVehicleNameSummaryRequest and FindVehicleNameSummaryResponse types rather than the
        /// shared FindEntitySummaryName pair.
        /// </summary>
        public FindVehicleNameSummaryResponse FindVehicleNameSummary(FindVehicleNameSummaryRequest request)
        {
            return Execute<FindVehicleNameSummaryRequest, FindVehicleNameSummaryResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindVehicleNameSummary(request); }, request);
        }

        /// <summary>
        /// Makes and models are looked up through separate channel operations. This proxy does not
        /// combine a make lookup with a model lookup.
        /// </summary>
        public FindVehicleMakeResponse FindVehicleMake(FindVehicleMakeRequest request)
        {
            return Execute<FindVehicleMakeRequest, FindVehicleMakeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindVehicleMake(request); }, request);
        }

        public FindVehicleModelResponse FindVehicleModel(FindVehicleModelRequest request)
        {
            return Execute<FindVehicleModelRequest, FindVehicleModelResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindVehicleModel(request); }, request);
        }

        /// <summary>
        /// AddVehicle, UpdateVehicle and DeleteVehicle act on vehicle records. The make and model
        /// records have their own add and update calls further down.
        /// </summary>
        public AddVehicleResponse AddVehicle(AddVehicleRequest request)
        {
            return Execute<AddVehicleRequest, AddVehicleResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddVehicle(request); }, request);
        }

        public UpdateVehicleResponse UpdateVehicle(UpdateVehicleRequest request)
        {
            return Execute<UpdateVehicleRequest, UpdateVehicleResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateVehicle(request); }, request);
        }

        public DeleteVehicleResponse DeleteVehicle(DeleteVehicleRequest request)
        {
            return Execute<DeleteVehicleRequest, DeleteVehicleResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteVehicle(request); }, request);
        }

        /// <summary>
        /// No delete operation for vehicle models or makes appears in this class, only add and
        /// update.
        /// </summary>
        public AddVehicleModelResponse AddVehicleModel(AddVehicleModelRequest request)
        {
            return Execute<AddVehicleModelRequest, AddVehicleModelResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddVehicleModel(request); }, request);
        }

        public UpdateVehicleModelResponse UpdateVehicleModel(UpdateVehicleModelRequest request)
        {
            return Execute<UpdateVehicleModelRequest, UpdateVehicleModelResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateVehicleModel(request); }, request);
        }

        /// <summary>
        /// Adds a vehicle make through the channel's AddVehicleMake. Its request type is
        /// independent of AddVehicleModelRequest.
        /// </summary>
        public AddVehicleMakeResponse AddVehicleMake(AddVehicleMakeRequest request)
        {
            return Execute<AddVehicleMakeRequest, AddVehicleMakeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddVehicleMake(request); }, request);
        }

        public UpdateVehicleMakeResponse UpdateVehicleMake(UpdateVehicleMakeRequest request)
        {
            return Execute<UpdateVehicleMakeRequest, UpdateVehicleMakeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateVehicleMake(request); }, request);
        }

        #endregion

        #region IVehicleService Members


        /// <summary>
        /// Grouped separately from the other vehicle operations but forwarded the same way.
        /// </summary>
        public ImportVehicleResponse ImportVehicle(ImportVehicleRequest request)
        {
            return Execute<ImportVehicleRequest, ImportVehicleResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.ImportVehicle(request); }, request);
        }

        #endregion

        #region IContactService Members

        /// <summary>
        /// The contact operations mirror the employee ones: find, a name summary that uses the
        /// shared entity types, then add, update and delete.
        /// </summary>
        public FindContactResponse FindContact(FindContactRequest request)
        {
            return Execute<FindContactRequest, FindContactResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindContact(request); }, request);
        }

        /// <summary>
        /// Shares FindEntitySummaryNameRequest and FindEntitySummaryNameResponse with
        /// FindEntitySummaryName and FindEmployeeNameSummary, and forwards to the channel's
        /// FindContactNameSummary.
        /// </summary>
        public FindEntitySummaryNameResponse FindContactNameSummary(FindEntitySummaryNameRequest request)
        {
            return Execute<FindEntitySummaryNameRequest, FindEntitySummaryNameResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindContactNameSummary(request); }, request);
        }

        public AddContactResponse AddContact(AddContactRequest request)
        {
            return Execute<AddContactRequest, AddContactResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddContact(request); }, request);
        }

        public UpdateContactResponse UpdateContact(UpdateContactRequest request)
        {
            return Execute<UpdateContactRequest, UpdateContactResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateContact(request); }, request);
        }

        public DeleteContactResponse DeleteContact(DeleteContactRequest request)
        {
            return Execute<DeleteContactRequest, DeleteContactResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteContact(request); }, request);
        }
        #endregion

        #region INoteService Members

        /// <summary>
        /// The note operations are find, summary, save and delete.
        /// </summary>
        public FindNoteResponse FindNote(FindNoteRequest request)
        {
            return Execute<FindNoteRequest, FindNoteResponse>(
               delegate(IAccountReceivableServiceChannel c) { return c.FindNote(request); }, request);
        }

        public FindNoteSummaryResponse FindNoteSummary(FindNoteSummaryRequest request)
        {
            return Execute<FindNoteSummaryRequest, FindNoteSummaryResponse>(
                     delegate(IAccountReceivableServiceChannel c) { return c.FindNoteSummary(request); }, request);
        }

        /// <summary>
        /// Notes have a single SaveNote operation instead of separate add and update calls. Nothing
        /// in this proxy tells the two cases apart.
        /// </summary>
        public SaveNoteResponse SaveNote(SaveNoteRequest request)
        {
            return Execute<SaveNoteRequest, SaveNoteResponse>(
               delegate(IAccountReceivableServiceChannel c) { return c.SaveNote(request); }, request);
        }

        /// <summary>
        /// Deletes through the channel's DeleteNote. Like every method here, it keeps no record of
        /// which notes were sent.
        /// </summary>
        public DeleteNoteResponse DeleteNote(DeleteNoteRequest request)
        {
            return Execute<DeleteNoteRequest, DeleteNoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteNote(request); }, request);
        }

        #endregion

        #region IQuoteService Members

        /// <summary>
        /// The quote operations cover quotes and quote templates, plus accept, reject and duplicate
        /// further down.
        /// </summary>
        public FindQuoteResponse FindQuote(FindQuoteRequest request)
        {
            return Execute<FindQuoteRequest, FindQuoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindQuote(request); }, request);
        }

        public FindQuoteSummaryResponse FindQuoteSummary(FindQuoteSummaryRequest request)
        {
            return Execute<FindQuoteSummaryRequest, FindQuoteSummaryResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindQuoteSummary(request); }, request);
        }

        /// <summary>
        /// Template operations run through their own request and response types, separate from the
        /// plain quote ones.
        /// </summary>
        public FindQuoteTemplateResponse FindQuoteTemplate(FindQuoteTemplateRequest request)
        {
            return Execute<FindQuoteTemplateRequest, FindQuoteTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindQuoteTemplate(request); }, request);
        }

        public AddQuoteResponse AddQuote(AddQuoteRequest request)
        {
            return Execute<AddQuoteRequest, AddQuoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddQuote(request); }, request);
        }

        public AddQuoteTemplateResponse AddQuoteTemplate(AddQuoteTemplateRequest request)
        {
            return Execute<AddQuoteTemplateRequest, AddQuoteTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddQuoteTemplate(request); }, request);
        }

        /// <summary>
        /// Sends a CreateQuoteFromTemplateRequest as is. Any copying of template contents into a
        /// quote happens beyond this proxy.
        /// </summary>
        public CreateQuoteFromTemplateResponse CreateQuoteFromTemplate(CreateQuoteFromTemplateRequest request)
        {
            return Execute<CreateQuoteFromTemplateRequest, CreateQuoteFromTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.CreateQuoteFromTemplate(request); }, request);
        }

        public UpdateQuoteResponse UpdateQuote(UpdateQuoteRequest request)
        {
            return Execute<UpdateQuoteRequest, UpdateQuoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateQuote(request); }, request);
        }

        /// <summary>
        /// The request is UpdateQuoteTemplateRequest while the response is
        /// UpdateQuoteTempateResponse. The names differ in more than their suffix, so search by
        /// both when tracing this operation.
        /// </summary>
        public UpdateQuoteTempateResponse UpdateQuoteTemplate(UpdateQuoteTemplateRequest request)
        {
            return Execute<UpdateQuoteTemplateRequest, UpdateQuoteTempateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateQuoteTemplate(request); }, request);
        }

        public DeleteQuoteResponse DeleteQuote(DeleteQuoteRequest request)
        {
            return Execute<DeleteQuoteRequest, DeleteQuoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteQuote(request); }, request);
        }

        public DeleteQuoteTemplateResponse DeleteQuoteTemplate(DeleteQuoteTemplateRequest request)
        {
            return Execute<DeleteQuoteTemplateRequest, DeleteQuoteTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteQuoteTemplate(request); }, request);
        }

        /// <summary>
        /// AcceptQuote and RejectQuote are separate channel operations with their own request
        /// types. This class does not stop both from being sent for the same quote.
        /// </summary>
        public AcceptQuoteResponse AcceptQuote(AcceptQuoteRequest request)
        {
            return Execute<AcceptQuoteRequest, AcceptQuoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AcceptQuote(request); }, request);
        }

        public RejectQuoteResponse RejectQuote(RejectQuoteRequest request)
        {
            return Execute<RejectQuoteRequest, RejectQuoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.RejectQuote(request); }, request);
        }

        #endregion

        #region IWorkOrderService Members

        /// <summary>
        /// Converting a work order to an invoice is one channel call. This proxy does not call the
        /// invoice operations itself.
        /// </summary>
        public ConvertWorkOrderToInvoiceResponse ConvertWorkOrderToInvoice(ConvertWorkOrderToInvoiceRequest request)
        {
            return Execute<ConvertWorkOrderToInvoiceRequest, ConvertWorkOrderToInvoiceResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.ConvertWorkOrderToInvoice(request); }, request);
        }

        public FindWorkOrderResponse FindWorkOrder(FindWorkOrderRequest request)
        {
            return Execute<FindWorkOrderRequest, FindWorkOrderResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindWorkOrder(request); }, request);
        }

        public FindWorkOrderSummaryResponse FindWorkOrderSummary(FindWorkOrderSummaryRequest request)
        {
            return Execute<FindWorkOrderSummaryRequest, FindWorkOrderSummaryResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindWorkOrderSummary(request); }, request);
        }

        /// <summary>
        /// Sits among the work order operations and forwards to the channel's FindEmployeeJob with
        /// its own request and response types.
        /// </summary>
        public FindEmployeeJobResponse FindEmployeeJob(FindEmployeeJobRequest request)
        {
            return Execute<FindEmployeeJobRequest, FindEmployeeJobResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindEmployeeJob(request); }, request);
        }

        public FindWorkOrderTemplateResponse FindWorkOrderTemplate(FindWorkOrderTemplateRequest request)
        {
            return Execute<FindWorkOrderTemplateRequest, FindWorkOrderTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindWorkOrderTemplate(request); }, request);
        }

        /// <summary>
        /// Work order statuses are looked up through a dedicated channel operation with their own
        /// request and response types.
        /// </summary>
        public FindWorkOrderStatusResponse FindWorkOrderStatus(FindWorkOrderStatusRequest request)
        {
            return Execute<FindWorkOrderStatusRequest, FindWorkOrderStatusResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindWorkOrderStatus(request); }, request);
        }

        public AddWorkOrderResponse AddWorkOrder(AddWorkOrderRequest request)
        {
            return Execute<AddWorkOrderRequest, AddWorkOrderResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddWorkOrder(request); }, request);
        }

        public AddWorkOrderTemplateResponse AddWorkOrderTemplate(AddWorkOrderTemplateRequest request)
        {
            return Execute<AddWorkOrderTemplateRequest, AddWorkOrderTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddWorkOrderTemplate(request); }, request);
        }

        /// <summary>
        /// The work order counterpart of CreateQuoteFromTemplate, with its own request and response
        /// types.
        /// </summary>
        public CreateWorkOrderFromTemplateResponse CreateWorkOrderFromTemplate(CreateWorkOrderFromTemplateRequest request)
        {
            return Execute<CreateWorkOrderFromTemplateRequest, CreateWorkOrderFromTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.CreateWorkOrderFromTemplate(request); }, request);
        }

        public UpdateWorkOrderResponse UpdateWorkOrder(UpdateWorkOrderRequest request)
        {
            return Execute<UpdateWorkOrderRequest, UpdateWorkOrderResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateWorkOrder(request); }, request);
        }

        /// <summary>
        /// As with quote templates, the response type is spelled UpdateWorkOrderTempateResponse
        /// while the request is UpdateWorkOrderTemplateRequest.
        /// </summary>
        public UpdateWorkOrderTempateResponse UpdateWorkOrderTemplate(UpdateWorkOrderTemplateRequest request)
        {
            return Execute<UpdateWorkOrderTemplateRequest, UpdateWorkOrderTempateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateWorkOrderTemplate(request); }, request);
        }

        public DeleteWorkOrderResponse DeleteWorkOrder(DeleteWorkOrderRequest request)
        {
            return Execute<DeleteWorkOrderRequest, DeleteWorkOrderResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteWorkOrder(request); }, request);
        }

        public DeleteWorkOrderTemplateResponse DeleteWorkOrderTemplate(DeleteWorkOrderTemplateRequest request)
        {
            return Execute<DeleteWorkOrderTemplateRequest, DeleteWorkOrderTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteWorkOrderTemplate(request); }, request);
        }

        /// <summary>
        /// AssignEmployee and UnAssignEmployee are a pair of channel calls. This proxy keeps no
        /// list of assignments between them.
        /// </summary>
        public AssignEmployeeResponse AssignEmployee(AssignEmployeeRequest request)
        {
            return Execute<AssignEmployeeRequest, AssignEmployeeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AssignEmployee(request); }, request);
        }

        public UnAssignEmployeeResponse UnAssignEmployee(UnAssignEmployeeRequest request)
        {
            return Execute<UnAssignEmployeeRequest, UnAssignEmployeeResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UnAssignEmployee(request); }, request);
        }

        /// <summary>
        /// Booking lookup is grouped with the work order operations and uses FindBookingRequest and
        /// FindBookingResponse.
        /// </summary>
        public FindBookingResponse FindBooking(FindBookingRequest request)
        {
            return Execute<FindBookingRequest, FindBookingResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindBooking(request); }, request);
        }

        #endregion

        #region IInvoiceService Members

        /// <summary>
        /// The invoice operations cover invoices, credit notes, linking an invoice to a customer,
        /// templates, and, further down, received payments and duplication.
        /// </summary>
        public FindInvoiceResponse FindInvoice(FindInvoiceRequest request)
        {
            return Execute<FindInvoiceRequest, FindInvoiceResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindInvoice(request); }, request);
        }

        public FindInvoiceSummaryResponse FindInvoiceSummary(FindInvoiceSummaryRequest request)
        {
            return Execute<FindInvoiceSummaryRequest, FindInvoiceSummaryResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindInvoiceSummary(request); }, request);
        }

        public AddInvoiceResponse AddInvoice(AddInvoiceRequest request)
        {
            return Execute<AddInvoiceRequest, AddInvoiceResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddInvoice(request); }, request);
        }

        /// <summary>
        /// Credit notes are created through their own channel operation rather than through
        /// AddInvoice.
        /// </summary>
        public CreateCreditNoteResponse CreateCreditNote(CreateCreditNoteRequest request)
        {
            return Execute<CreateCreditNoteRequest, CreateCreditNoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.CreateCreditNote(request); }, request);
        }


        public UpdateInvoiceResponse UpdateInvoice(UpdateInvoiceRequest request)
        {
            return Execute<UpdateInvoiceRequest, UpdateInvoiceResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateInvoice(request); }, request);
        }

        /// <summary>
        /// DeleteInvoice and VoidInvoice below are separate channel calls with separate request
        /// types.
        /// </summary>
        public DeleteInvoiceResponse DeleteInvoice(DeleteInvoiceRequest request)
        {
            return Execute<DeleteInvoiceRequest, DeleteInvoiceResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteInvoice(request); }, request);
        }

        public VoidInvoiceResponse VoidInvoice(VoidInvoiceRequest request)
        {
            return Execute<VoidInvoiceRequest, VoidInvoiceResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.VoidInvoice(request); }, request);
        }


        /// <summary>
        /// Sends a LinkInvoiceToCustomerRequest as is. This method performs no customer lookup of
        /// its own.
        /// </summary>
        public LinkInvoiceToCustomerResponse LinkInvoiceToCustomer(LinkInvoiceToCustomerRequest request)
        {
            return Execute<LinkInvoiceToCustomerRequest, LinkInvoiceToCustomerResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.LinkInvoiceToCustomer(request); }, request);
        }

        public FindInvoiceTemplateResponse FindInvoiceTemplate(FindInvoiceTemplateRequest request)
        {
            return Execute<FindInvoiceTemplateRequest, FindInvoiceTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindInvoiceTemplate(request); }, request);
        }

        public AddInvoiceTemplateResponse AddInvoiceTemplate(AddInvoiceTemplateRequest request)
        {
            return Execute<AddInvoiceTemplateRequest, AddInvoiceTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.AddInvoiceTemplate(request); }, request);
        }

        /// <summary>
        /// The response type is UpdateInvoiceTempateResponse, spelled as in the quote and work
        /// order template updates.
        /// </summary>
        public UpdateInvoiceTempateResponse UpdateInvoiceTemplate(UpdateInvoiceTemplateRequest request)
        {
            return Execute<UpdateInvoiceTemplateRequest, UpdateInvoiceTempateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.UpdateInvoiceTemplate(request); }, request);
        }

        public DeleteInvoiceTemplateResponse DeleteInvoiceTemplate(DeleteInvoiceTemplateRequest request)
        {
            return Execute<DeleteInvoiceTemplateRequest, DeleteInvoiceTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DeleteInvoiceTemplate(request); }, request);
        }

        /// <summary>
        /// The invoice counterpart of the quote and work order template creation calls.
        /// </summary>
        public CreateInvoiceFromTemplateResponse CreateInvoiceFromTemplate(CreateInvoiceFromTemplateRequest request)
        {
            return Execute<CreateInvoiceFromTemplateRequest, CreateInvoiceFromTemplateResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.CreateInvoiceFromTemplate(request); }, request);
        }

   

        #endregion

        #region ICustomerService Members

        /// <summary>
        /// Placed in a customer region but forwards to the channel's FindOutStandingTransaction
        /// with its own types.
        /// </summary>
        public FindOutStandingTransactionResponse FindOutStandingTransaction(FindOutStandingTransactionRequest request)
        {
            return Execute<FindOutStandingTransactionRequest, FindOutStandingTransactionResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindOutStandingTransaction(request); }, request);
        }

        #endregion

        #region IInvoiceService Members


        /// <summary>
        /// Distinct from FindInvoicePayment near the top: this call goes to
        /// FindReceivedInvoicePayment and uses its own request and response types.
        /// </summary>
        public FindReceivedInvoicePaymentResponse FindReceivedInvoicePayment(FindReceivedInvoicePaymentRequest request)
        {
            return Execute<FindReceivedInvoicePaymentRequest, FindReceivedInvoicePaymentResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.FindReceivedInvoicePayment(request); }, request);
        }

        #endregion

        #region ICustomerService Members


        /// <summary>
        /// Imports invoices through the channel's ImportInvoice. It is grouped under customers by
        /// region only, which has no effect on the code.
        /// </summary>
        public ImportInvoiceResponse ImportInvoice(ImportInvoiceRequest request)
        {
            return Execute<ImportInvoiceRequest, ImportInvoiceResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.ImportInvoice(request); }, request);
        }

        #endregion

        #region ICustomerService Members


        /// <summary>
        /// Merging customers is a single channel call. This proxy does not look up or delete the
        /// merged records itself.
        /// </summary>
        public MergeCustomerResponse MergeCustomer(MergeCustomerRequest request)
        {
            return Execute<MergeCustomerRequest, MergeCustomerResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.MergeCustomer(request); }, request);
        }

        #endregion

        #region IInvoiceService Members


        /// <summary>
        /// DuplicateInvoice, DuplicateQuote and DuplicateWorkOrder each have their own request and
        /// response types and channel operations.
        /// </summary>
        public DuplicateInvoiceResponse DuplicateInvoice(DuplicateInvoiceRequest request)
        {
            return Execute<DuplicateInvoiceRequest, DuplicateInvoiceResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DuplicateInvoice(request); }, request);
        }

        #endregion

        #region IQuoteService Members


        /// <summary>
        /// Forwards to the channel's DuplicateQuote. This proxy does no copying of its own.
        /// </summary>
        public DuplicateQuoteResponse DuplicateQuote(DuplicateQuoteRequest request)
        {
            return Execute<DuplicateQuoteRequest, DuplicateQuoteResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DuplicateQuote(request); }, request);
        }

        #endregion

        #region IWorkOrderService Members


        /// <summary>
        /// The last operation in the class, forwarded like all the others, with no extra handling.
        /// </summary>
        public DuplicateWorkOrderResponse DuplicateWorkOrder(DuplicateWorkOrderRequest request)
        {
            return Execute<DuplicateWorkOrderRequest, DuplicateWorkOrderResponse>(
                delegate(IAccountReceivableServiceChannel c) { return c.DuplicateWorkOrder(request); }, request);
        }

        #endregion
    }
}
