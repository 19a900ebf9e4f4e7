/*
 * Declares the request messages a client sends to the service, one class per operation, each
 * deriving from RequestBase and marked for WCF data contract serialization. Only properties tagged
 * DataMember are written to or read from the wire. A member missing from an incoming message keeps
 * its type's default: null for arrays, objects and nullable values, Guid.Empty for ids, zero for
 * numbers and false for flags. Batch operations take arrays, so one call can carry several
 * records, while single-record operations take one object. AddLineItemRequest is the only class
 * with a constructor and an explicit backing field; the rest are plain property holders.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    /// <summary>
    /// Names the quote by id only, yet the matching AcceptQuoteResponse carries a WorkOrder rather
    /// than a quote, so the two sides of this operation carry different record types.
    /// </summary>
    [DataContract]
    public class AcceptQuoteRequest : RequestBase
    {
        [DataMember]
        public Guid QuoteId { set; get; }
    }

    [DataContract]
    public class AddAccountRequest : RequestBase
    {
        [DataMember]
        public Account[] Accounts { set; get; }
    }

    [DataContract]
    public class AddBlobRequest : RequestBase
    {
        [DataMember]
        public Blob Blob { set; get; }
    }

    [DataContract]
    public class AddCategoryRequest : RequestBase
    {
        [DataMember]
        public ItemCategory[] Categories { set; get; }
    }

    /// <summary>
    /// OwnerType is a plain integer rather than an enum, so the type system checks none of its
    /// values here, and nothing in this class ties it to OwnerId; the caller must send a pair that
    /// agree.
    /// </summary>
    [DataContract]
    public class AddContactRequest : RequestBase
    {
        [DataMember]
        public int OwnerType { set; get; }

        [DataMember]
        public Guid OwnerId { set; get; }

        [DataMember]
        public Contact Contact { set; get; }
    }

    [DataContract]
    public class AddCustomerRequest : RequestBase
    {
        [DataMember]
        public Customer[] Customers { set; get; }
    }

    [DataContract]
    public class AddCustomListRequest : RequestBase
    {
        [DataMember]
        public CustomList CustomList { set; get; }
    }

    [DataContract]
    public class AddEmailTemplateRequest : RequestBase
    {
        [DataMember]
        public EmailTemplate EmailTemplate { set; get; }
    }

    [DataContract]
    public class AddEmployeeRequest : RequestBase
    {
        [DataMember]
        public Employee[] Employees { set; get; }
    }

    [DataContract]
    public class AddEntityContactRequest : RequestBase
    {
        [DataMember]
        public EntityContact[] EntityContacts { set; get; }
    }

    [DataContract]
    public class AddGstRequest : RequestBase
    {
        [DataMember]
        public GstCode[] Gsts { set; get; }
    }

    [DataContract]
    public class AddInsuranceCompanyRequest : RequestBase
    {
        [DataMember]
        public InsuranceCompany InsuranceCompany { set; get; }
    }

    [DataContract]
    public class AddInvoiceRequest : RequestBase
    {
        [DataMember]
        public Invoice Invoice { set; get; }
    }

    [DataContract]
    public class AddInvoiceTemplateRequest : RequestBase
    {
        [DataMember]
        public InvoiceTemplate InvoiceTemplate { set; get; }
    }
    /// <summary>
    /// Carries a batch of line items plus options for placement and inventory side effects;
    /// AddLineItemResponse hands back a LineItem array of the same element type.
    /// </summary>
    [DataContract]
    public class AddLineItemRequest : RequestBase
    {
        /// <summary>
        /// Explicit backing field so the constructor can give UpdateInventory a default other than
        /// false.
        /// </summary>
        private bool _updateInventory;

        /// <summary>
        /// Objects built in code start with UpdateInventory set to true. DataContractSerializer
        /// does not run constructors when it deserializes, so a received message that omits
        /// UpdateInventory leaves the field at false.
        /// </summary>
        public AddLineItemRequest()
        {
            this._updateInventory = true;
        }

        [DataMember]
        public LineItem[] LineItems { set; get; }

        [DataMember]
        public bool UpdateInventory
        {
            set { _updateInventory = value; }
            get { return _updateInventory; }
        }

        /// <summary>
        /// InsertAt and AdjuscentRecordId are both nullable and independent of each other: either
        /// can be null while the other has a value, so code reading them has to check each one.
        /// </summary>
        [DataMember]
        public TordeMex.SequenceCommand? InsertAt { get; set; }

        [DataMember]
        public Guid? AdjuscentRecordId { get; set; }

        /// <summary>
        /// Unlike UpdateInventory this flag has no constructor default, so it stays false unless
        /// the caller sets it.
        /// </summary>
        [DataMember]
        public bool AddItemToProductList { set; get; }
    }

    [DataContract]
    public class AddLocationRequest : RequestBase
    {
        [DataMember]
        public Location[] Locations { set; get; }
    }

    [DataContract]
    public class AddNoteRequest : RequestBase
    {
        [DataMember]
        public Note[] Notes { get; set; }
    }

    [DataContract]
    public class AddPaymentTermRequest : RequestBase
    {
        [DataMember]
        public PaymentTerm PaymentTerm { set; get; }
    }

    [DataContract]
    public class AuditRequest : RequestBase
    {
        [DataMember]
        public AuditLog AuditLog { set; get; }
    }

    [DataContract]
    public class ConfirmPartsTraderJobRequest : RequestBase
    {
        [DataMember]
        public Guid PartsTraderJobId { get; set; }
    }

    /// <summary>
    /// Pairs a target value of type TordeMex.ConvertProduct with the id of the product it applies
    /// to; the matching ConvertProductResponse carries no data beyond ResponseBase.
    /// </summary>
    [DataContract]
    public class ConvertProductRequest : RequestBase
    {
        [DataMember]
        public TordeMex.ConvertProduct ConvertTo { set; get; }

        [DataMember]
        public Guid ProductId { set; get; }
    }

    /// <summary>
    /// LineItemIds is passed through as sent, with no check here for null, empty or duplicate ids;
    /// CreatePartsTraderJobResponse returns nothing beyond ResponseBase.
    /// </summary>
    [DataContract]
    public class CreatePartsTraderJobRequest : RequestBase
    {
        [DataMember]
        public Guid WorkOrderId { set; get; }

        [DataMember]
        public Guid[] LineItemIds { set; get; }
    }

    /// <summary>
    /// The ids are typed as document ids, and FindPhotoResponse likewise returns photos as Document
    /// objects, so photos share the document record type.
    /// </summary>
    [DataContract]
    public class DeletePhotoRequest : RequestBase
    {
        [DataMember]
        public Guid[] DocumentIds { get; set; }
    }

    [DataContract]
    public class DuplicateInvoiceRequest : RequestBase
    {
        [DataMember]
        public Guid InvoiceId { set; get; }
    }

    [DataContract]
    public class DuplicateQuoteRequest : RequestBase
    {
        [DataMember]
        public Guid QuoteId { set; get; }
    }

    [DataContract]
    public class DuplicateWorkOrderRequest : RequestBase
    {
        [DataMember]
        public Guid WorkOrderId { set; get; }
    }

    /// <summary>
    /// ViewOption is an integer code whose accepted values are not defined in this class; the reply
    /// is an array of BookingDairySummary.
    /// </summary>
    [DataContract]
    public class FindBookingRequest : RequestBase
    {
        [DataMember]
        public int ViewOption { set; get; }
    }

    /// <summary>
    /// The period is two plain DateTime values with no check here that Start comes before End. The
    /// adjustments are decimals, so an amount such as 12.35 stays exact instead of picking up
    /// binary rounding error. The reply is a single GstReturn, not an array.
    /// </summary>
    [DataContract]
    public class FindGstReturnRequest : RequestBase
    {
        [DataMember]
        public DateTime Start { set; get; }

        [DataMember]
        public DateTime End { set; get; }

        [DataMember]
        public int GstMethod { set; get; }

        [DataMember]
        public decimal DebitAdjustment { set; get; }

        [DataMember]
        public decimal CreditAdjustment { set; get; }
    }


    /// <summary>
    /// Same shape as FindPartsTraderOrderRequest below, yet FindPartsTraderJobResponse carries no
    /// data while FindPartsTraderOrderResponse returns an Orders array.
    /// </summary>
    [DataContract]
    public class FindPartsTraderJobRequest : RequestBase
    {
        [DataMember]
        public Guid WorkOrderId { set; get; }
    }
    

    [DataContract]
    public class FindPartsTraderOrderRequest : RequestBase
    {
        [DataMember]
        public Guid WorkOrderId { set; get; }
    }
}
