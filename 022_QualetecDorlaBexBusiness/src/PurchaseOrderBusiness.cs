/*
 * Handles purchase order lookups, adds, updates, deletes, voids, receipts and conversion into a
 * supplier invoice. Each write entry point validates the request's session, opens a UnitOfWork,
 * hands it to a worker method that registers new, changed or removed objects, and then commits
 * once, so header and line item changes are saved together. Request DTOs are copied into fresh
 * DM.PurchaseOrder objects with Service.Common.Helper.Convert, and stored orders are re-read
 * through GetPurchaseOrder. Line item work goes to a LineItemBusiness resolved from ObjectFactory,
 * which receives the same unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Calculation;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using ValroRen;
using DM = Qualetec.DorlaBex.Domain.DomainObjects;

namespace Qualetec.DorlaBex.Business
{
    public class PurchaseOrderBusiness : IPurchaseOrderBusiness
    {
        /// <summary>
        /// Read-only lookup that needs no session or unit of work. Repository records are converted
        /// to PurchaseOrder DTOs, and Success is set to true whether or not any record matched.
        /// </summary>
        FindPurchaseOrderResponse IPurchaseOrderBusiness.FindPurchaseOrder(FindPurchaseOrderRequest request)
        {
            var purchaseOrders = Repositories.PurchaseOrderRepository.FindPurchaseOrder(request);

            var response = new FindPurchaseOrderResponse()
            {
                PurchaseOrders = Service.Common.Helper.Convert<Model.IPurchaseOrder, PurchaseOrder>(purchaseOrders.Records).ToArray()
            };
            response.Success = true;
            return response;
        }

        FindPurchaseOrderSummaryResponse IPurchaseOrderBusiness.FindPurchaseOrderSummary(FindPurchaseOrderSummaryRequest request)
        {
            // Unlike FindPurchaseOrder, the summary records go into the response unconverted,
            // together with the repository's TotalRows count.
            var purchaseOrders = Repositories.PurchaseOrderRepository.FindPurchaseOrderSummary(request);

            var response = new FindPurchaseOrderSummaryResponse()
                {
                    PurchaseOrders = purchaseOrders.Records.ToArray(),
                    TotalRows = purchaseOrders.TotalRows
                };
            response.Success = true;

            return response;
        }

        AddPurchaseOrderResponse IPurchaseOrderBusiness.AddPurchaseOrder(AddPurchaseOrderRequest request)
        {
            Model.IApplicationSession session;
            // Runs before the unit of work is created, so an invalid session stops the call before
            // anything is registered.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                AddPurchaseOrder(request, uow);

                // Nothing reaches the repository until this commit. An exception thrown by the
                // worker skips it, and the using block disposes the unit uncommitted.
                uow.Commit();

                var response = new AddPurchaseOrderResponse();
                response.Success = true;
                return response;
            }
        }

        /// <summary>
        /// This public overload takes the caller's unit of work and never commits it, so other
        /// business classes can add an order inside a larger transaction.
        /// </summary>
        public AddPurchaseOrderResponse AddPurchaseOrder(AddPurchaseOrderRequest request, IUnitOfWork uow)
        {
            var repository = Repositories.PurchaseOrderRepository;
            ValidationHelper.EnsureFieldValid(request.PurchaseOrder);
            // Field validation runs first, so an invalid request throws before any number is drawn
            // or anything is registered.
            var newItem = CreateNewPurchaseOrder(request.PurchaseOrder);
            uow.RegisterNew(newItem, repository);

            var response = new AddPurchaseOrderResponse();
            response.Success = true;
            return response;
        }

        UpdatePurchaseOrderResponse IPurchaseOrderBusiness.UpdatePurchaseOrder(UpdatePurchaseOrderRequest request)
        {
            Model.IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                UpdatePurchaseOrder(request, uow);

                uow.Commit();

                var response = new UpdatePurchaseOrderResponse();
                response.Success = true;
                return response;
            }
        }

        public void UpdatePurchaseOrder(UpdatePurchaseOrderRequest request, IUnitOfWork uow)
        {
            ValidationHelper.EnsureFieldValid(request.PurchaseOrder);
            // The order is not loaded from the store. A new domain object is filled entirely from
            // the request, so every field the request carries is registered as changed.
            var itemToUpdate = GetPurchaseOrderToUpdate(request.PurchaseOrder);
            uow.RegisterChanged(itemToUpdate, Repositories.PurchaseOrderRepository);
        }

        DeletePurchaseOrderResponse IPurchaseOrderBusiness.DeletePurchaseOrder(DeletePurchaseOrderRequest request)
        {
            Model.IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                DeletePurchaseOrder(request, uow);

                uow.Commit();

                var response = new DeletePurchaseOrderResponse();
                response.Success = true;

                return response;
            }
        }

        /// <exception cref="InvalidOperationException"/>
        private void DeletePurchaseOrder(DeletePurchaseOrderRequest request, IUnitOfWork uow)
        {
            // Deletion works on the stored order, not the request, so the status check uses the
            // persisted StatusId.
            var purchaseOrder = GetPurchaseOrder(request.PurchaseOrderId);
            if (purchaseOrder == null)
            {
                throw new RecordNotFoundException("Purchase Order not found");
            }
            // Builds a bit mask by OR-ing the Voided and Billed status values.
            var cannotDelete = ((int)TordeMex.PurchaseOrderStatus.Voided |
                                (int)TordeMex.PurchaseOrderStatus.Billed);
            var statusEnum = (TordeMex.PurchaseOrderStatus)purchaseOrder.StatusId;
            // A zero status skips the check. Otherwise the status is AND-ed with the mask, and the
            // delete is refused only when that result is greater than 2. The message names the
            // status through Enum.GetName.
            if(purchaseOrder.StatusId != 0
                && (cannotDelete & (int) statusEnum) > 2)
            {
                throw new InvalidOperationException(string.Format("Not allow to delete {0} purchase order",
                                                              Enum.GetName(typeof(TordeMex.PurchaseOrderStatus), statusEnum)));
            }

            var purchaseOrderBusiness = ObjectFactory.Resolve<LineItemBusiness>();
            // Collects the ids of every line item whose ActionId is this order's Id, so the lines
            // can be removed with the header.
            var lineItemRequest = new DeleteLineItemRequest()
                {
                    LineItemIds = Repositories.LineItemRepository.FindLineItem(
                                new FindLineItemRequest()
                                    {
                                        ActionId = purchaseOrder.Id,
                                    }).Records.Select(li => li.Id).ToArray()
                };

            // The lines are registered for removal before the header, both on the same unit of
            // work, so one commit removes them together.
            purchaseOrderBusiness.ProcessDeleteLineItem(lineItemRequest, uow);

            uow.RegisterRemoved(purchaseOrder, Repositories.PurchaseOrderRepository);
        }

        VoidPurchaseOrderResponse IPurchaseOrderBusiness.VoidPurchaseOrder(VoidPurchaseOrderRequest request)
        {
            Model.IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                VoidPurchaseOrder(request, uow);

                uow.Commit();

                var response = new VoidPurchaseOrderResponse();
                response.Success = true;
                return response;
            }
        }

        /// <exception cref="RecordNotFoundException"/>
        private void VoidPurchaseOrder(VoidPurchaseOrderRequest request, UnitOfWork uow)
        {
            // Voiding sets a flag instead of removing the order, so the record and its lines stay
            // in the store.
            var purchaseOrder = GetPurchaseOrder(request.PurchaseOrderId);
            if (purchaseOrder == null)
            {
                throw new RecordNotFoundException("Purchase Order not found");
            }

            purchaseOrder.IsVoid = true;
            uow.RegisterChanged(purchaseOrder, Repositories.PurchaseOrderRepository);

            // Passes the order type and Id so LineItemBusiness can void this order's lines within
            // the same unit of work. The header change and the line changes are then committed
            // together.
            ObjectFactory.Resolve<LineItemBusiness>().HeaderTransactionVoid(TordeMex.LineItemType.PurchaseOrder, purchaseOrder.Id, uow);
        }

        ReceiveItemResponse IPurchaseOrderBusiness.ReceiveItem(ReceiveItemRequest request)
        {
            Model.IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                ReceiveLineItem(request, uow);

                uow.Commit();

                var response = new ReceiveItemResponse();
                response.Success = true;
                return response;
            }
        }

        private void ReceiveLineItem(ReceiveItemRequest request, IUnitOfWork uow)
        {

            var purchaseOrder = GetPurchaseOrder(request.PurchaseOrderId);

            ((ILineItemBusiness)ObjectFactory.Resolve<LineItemBusiness>()).ReceiveLineItems(request, uow);

            purchaseOrder.StatusId = (int)TordeMex.PurchaseOrderStatus.Received;
            uow.RegisterChanged(purchaseOrder, Repositories.PurchaseOrderRepository);

        }

        ConvertPurchaseOrderToSupplierInvoiceResponse IPurchaseOrderBusiness.ConvertPurchaseOrderToSupplierInvoice(ConvertPurchaseOrderToSupplierInvoiceRequest request)
        {
            Model.IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            // Scans all line items for one whose ActionId matches the order. This check runs
            // before any unit of work is opened.
            var hasLineItem = Repositories.LineItemRepository.Find()
                .Any(li => li.ActionId.Equals(request.PurchaseOrderId));

            // An order with no lines returns Success false and an explanation instead of throwing,
            // and nothing is registered or committed.
            if (!hasLineItem)
            {
                var pirBusiness = new ConvertPurchaseOrderToSupplierInvoiceResponse
                {
                    Success = false,
                    Message = "Purchase order cannot be converted to supplier invoice as this purchase order has no line item."
                };
                return pirBusiness;
            }

            using (var uow = new UnitOfWork(session))
            {
                // Returns null when the order is not found. The response then carries a null
                // SupplierInvoice while Success is still true.
                var response = ProcessConvertPurchaseOrderToSupplierInvoice(request, uow);

                uow.Commit();

                var convertResponse = new ConvertPurchaseOrderToSupplierInvoiceResponse
                {
                    SupplierInvoice = response
                };
                convertResponse.Success = true;
                return convertResponse;
            }
        }

        /// <summary>
        /// Order of steps: copy the header, copy the lines, register the lines, recalculate them
        /// with the company tax rate, recalculate the invoice header from them, add the invoice,
        /// then mark the order Billed. All of this is registered on the caller's unit of work.
        /// </summary>
        private SupplierInvoice ProcessConvertPurchaseOrderToSupplierInvoice(ConvertPurchaseOrderToSupplierInvoiceRequest request, IUnitOfWork uow)
        {
            SupplierInvoice responseData = null;
            var purchaseOrder = GetPurchaseOrder(request.PurchaseOrderId);
            if (purchaseOrder != null)
            {
                responseData = SupplierInvoice.CreateNew();

                //convert po header to invoice header
                ConvertPurchaseOrderToInvoice(purchaseOrder, responseData);

                //convert po lines to invoice lines
                var lineItems = CopyPurchaseOrderLineItemsToSupplierInvoice(purchaseOrder, responseData);
                var lineItemBusiness = ObjectFactory.Resolve<LineItemBusiness>();
                // An empty list goes in as the third argument. The lines are registered here,
                // before the tax calculation below fills them in.
                lineItemBusiness.ProcessAddLineItem(new AddLineItemRequest()
                {
                    LineItems = lineItems
                }, uow, new List<Model.ILineItem>());

                //recalcaulate line items
                var company = Repositories.CompanyRepository.GetCompany();
                var taxRate = company.TaxRate;

                // The copied lines have TaxAmount cleared, so this step supplies fresh amounts
                // from the company's single TaxRate.
                CalculationHelper.CalculateLineItems(lineItems, taxRate);

                //recalculate header
                lineItemBusiness.CalculateSupplierInvoiceHeader(responseData, lineItems, null);

                //save invoice
                var SiBusiness = ObjectFactory.Resolve<SupplierInvoiceBusiness>();
                SiBusiness.AddSupplierInvoice(new AddSupplierInvoiceRequest()
                {
                    SupplierInvoice = responseData
                }, uow);

                //change po status to invoiced
                purchaseOrder.StatusId = (int)TordeMex.PurchaseOrderStatus.Billed;

                uow.RegisterChanged(purchaseOrder, Repositories.PurchaseOrderRepository);
            }

            return responseData;
        }

        /// <summary>
        /// A blank or whitespace OrderNumber, or the literal placeholder
        /// "&lt;&lt;Generated&gt;&gt;", is replaced with the repository's next number. Any other
        /// value supplied by the caller is kept.
        /// </summary>
        private Model.IPurchaseOrder CreateNewPurchaseOrder(PurchaseOrder source)
        {
            var newObject = new DM.PurchaseOrder();
            Service.Common.Helper.Convert(source, newObject);

            if (string.IsNullOrWhiteSpace(newObject.OrderNumber) ||
                newObject.OrderNumber.Equals("<<Generated>>"))
            {
                newObject.OrderNumber = Repositories.PurchaseOrderRepository.NextNumber();
            }
            return newObject;
        }

        private void ConvertPurchaseOrderToInvoice(Model.IPurchaseOrder purchaseOrder, SupplierInvoice supplierInvoice)
        {
            supplierInvoice.SupplierId = purchaseOrder.SupplierId;
            supplierInvoice.PaymentTermId = purchaseOrder.PaymentTermId;
            supplierInvoice.OrderNumber = purchaseOrder.OrderNumber;
            supplierInvoice.SupplierInvoiceDate = purchaseOrder.OrderDate;
            // The due date comes from the order date and payment term. For example, an order with
            // an empty payment term gets a due date equal to its OrderDate.
            supplierInvoice.SupplierInvoiceDueDate = CalculateSupplierInvoiceDueDate(purchaseOrder.OrderDate, purchaseOrder.PaymentTermId);
            // The same placeholder text that CreateNewPurchaseOrder treats as a request for a
            // generated number on orders.
            supplierInvoice.SupplierInvoiceNumber = "<<Generated>>";
            supplierInvoice.Memo = purchaseOrder.Memo;
            supplierInvoice.StatusId = (int)TordeMex.SupplierInvoiceStatus.Open;
            supplierInvoice.Subtotal = purchaseOrder.Subtotal;
            supplierInvoice.TaxTotal = purchaseOrder.TaxTotal;
            supplierInvoice.WorkOrderId = purchaseOrder.WorkOrderId;
        }

        /// <summary>
        /// Falls back to startDate when the term id is Guid.Empty or when no payment term has that
        /// id. Otherwise the term's DueId, cast to TordeMex.PaymentTermType, and its DaysDue drive
        /// Service.Common.Helper.CalculateDueDate.
        /// </summary>
        private DateTime CalculateSupplierInvoiceDueDate(DateTime startDate, Guid paymentTermId)
        {
            DateTime returnValue = startDate;
            if (!paymentTermId.Equals(System.Guid.Empty))
            {
                var term = Repositories.PaymentTermRepository.All().FirstOrDefault(x => x.Id == paymentTermId);
                if (term != null)
                {
                    returnValue = Service.Common.Helper.CalculateDueDate(startDate, (TordeMex.PaymentTermType)term.DueId, term.DaysDue);
                }
            }
            return returnValue;
        }

        private LineItem[] CopyPurchaseOrderLineItemsToSupplierInvoice(Model.IPurchaseOrder purchaseOrder, SupplierInvoice supplierInvoice)
        {
            // Lines are read in Sequence order, so the invoice lines keep the order's line order.
            var purchaseOrderLineItems = Repositories.LineItemRepository.Find()
                .Where(l => l.ActionId == purchaseOrder.Id)
                .OrderBy(x => x.Sequence);

            var supplierInvoiceLineItems = new List<LineItem>();
            LineItem newLineItem = null;

            foreach (var purchaseOrderLine in purchaseOrderLineItems)
            {
                newLineItem = new LineItem();
                Service.Common.Helper.Convert(purchaseOrderLine, newLineItem);
                
                newLineItem.Id = Guid.NewGuid(); //invoice line item must be new item
                newLineItem.ActionId = supplierInvoice.Id;
                // RelatedLineItemId links each invoice line to the order line it was copied from,
                // while Id and ActionId make it a separate line owned by the invoice.
                newLineItem.RelatedLineItemId = purchaseOrderLine.Id;
                newLineItem.LineItemType = (int) TordeMex.LineItemType.SupplierInvoice;
                newLineItem.TaxAmount = null; //will need to recalculate everything
                supplierInvoiceLineItems.Add(newLineItem);
                newLineItem = null;
            }

            return supplierInvoiceLineItems.ToArray();

        }

        /// <summary>
        /// Used only by UpdatePurchaseOrder, and it performs no lookup, so a missing Id is not
        /// detected here.
        /// </summary>
        private Model.IPurchaseOrder GetPurchaseOrderToUpdate(PurchaseOrder source)
        {
            var newObject = new DM.PurchaseOrder();
            Service.Common.Helper.Convert(source, newObject);
            return newObject;
        }

        /// <summary>
        /// Takes the first record the repository returns for the id and copies it into a new domain
        /// object. It returns null when nothing matches, and callers either throw
        /// RecordNotFoundException or skip their work.
        /// </summary>
        private static Model.IPurchaseOrder GetPurchaseOrder(Guid purchaseOrderId)
        {
            var sourceQueryResult = Repositories.PurchaseOrderRepository.FindPurchaseOrder(new FindPurchaseOrderRequest()
            {
                PurchaseOrderId = purchaseOrderId
            });
            var editOrder = sourceQueryResult.Records.FirstOrDefault();

            Model.IPurchaseOrder purchaseOrder = null;

            if (editOrder != null)
            {
                purchaseOrder = new DM.PurchaseOrder();
                Service.Common.Helper.Convert(editOrder, purchaseOrder);
            }
            return purchaseOrder;
        }
    }
}
