/*
 * Declares the line-item operations. Find, add, update, delete and resequencing are request-in,
 * response-out calls. The others are lower-level steps that take a unit of work, and the
 * recalculation of invoice, supplier-invoice, quote and work-order headers from their line items.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface ILineItemBusiness
    {
        FindLineItemResponse FindLineItem(FindLineItemRequest request);
        AddLineItemResponse AddLineItem(AddLineItemRequest request);
        UpdateLineItemResponse UpdateLineItem(UpdateLineItemRequest request);
        DeleteLineItemResponse DeleteLineItem(DeleteLineItemRequest request);
        ChangeSequenceResponse ChangeSequence(ChangeSequenceRequest request);
        /// <summary>
        /// Takes the caller's unit of work rather than returning a response, so receiving becomes
        /// part of work the caller already has open.
        /// </summary>
        void ReceiveLineItems(ReceiveItemRequest request, IUnitOfWork uow);
        void ProcessAddLineItem(AddLineItemRequest request, IUnitOfWork uow, List<ILineItem> existingLineItems);
        void ProcessDeleteLineItem(DeleteLineItemRequest request, IUnitOfWork uow);
        /// <summary>
        /// Takes the concrete UnitOfWork, not IUnitOfWork, so a caller holding only the interface
        /// must have the concrete type to call it.
        /// </summary>
        void HeaderTransactionVoid(TordeMex.LineItemType lineItemType, Guid actionId, UnitOfWork uow);
        /// <summary>
        /// The unit of work defaults to null, so a caller may recalculate without one; the
        /// supplier-invoice form below has no such default.
        /// </summary>
        void CalculateInvoiceHeader(IInvoice invoice, IEnumerable<ILineItem> existingItems, IUnitOfWork uow = null);
        void CalculateSupplierInvoiceHeader(ISupplierInvoice supplierInvoice, IEnumerable<ILineItem> existingItems, IUnitOfWork uow);
        /// <summary>
        /// The two overloads differ only in the credit note's type, IInvoice or ISupplierInvoice,
        /// and both return the created line items as a list.
        /// </summary>
        IList<ILineItem> CreateCreditNoteLineItems(Guid invoiceId, IInvoice creditNote, UnitOfWork uow);
        IList<ILineItem> CreateCreditNoteLineItems(Guid invoiceId, ISupplierInvoice creditNote, UnitOfWork uow);
        /// <summary>
        /// Neither the quote nor the work-order header calculation takes a unit of work.
        /// </summary>
        void CalculateQuoteHeader(IQuote quote, IEnumerable<ILineItem> existingItems);
        void CalculateWorkOrderHeader(IWorkOrder workOrder, IEnumerable<ILineItem> existingItems);
    }
}
