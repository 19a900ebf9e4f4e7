/*
 * Maintains the line items of quotes, work orders, purchase orders, invoices, supplier invoices
 * and their templates, and keeps document totals, line order and product stock counts in step with
 * each change. The add, update and delete entry points each validate the session and open a
 * UnitOfWork. Each then registers the line changes through a Process* method and rebuilds the list
 * of lines for the parent document named by ActionId. ProcessCalculation then recalculates that
 * document's Subtotal and TaxTotal, and only after that is the work committed. Inventory fields
 * (QtyOnOrder, QtyAllocated, QoH) are adjusted by comparing a changed line with the record the
 * repository returns for the same Id, and stock moves on invoices and credit notes are written to
 * the audit log inside the same unit of work. The sequence helpers renumber Sequence values and
 * register each line they touch as changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;

using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;
using Qualetec.DorlaBex.Service.Common.Calculation;
using ValroRen;

namespace Qualetec.DorlaBex.Business
{
    /// <summary>
    /// Implements ILineItemBusiness explicitly, so FindLineItem, AddLineItem, UpdateLineItem,
    /// DeleteLineItem and ReceiveLineItems are reachable only through an ILineItemBusiness
    /// reference, while ChangeSequence, the header calculations and the public Process* methods can
    /// also be called on the class itself.
    /// </summary>
    public class LineItemBusiness : ILineItemBusiness
    {
        #region
        /// <summary>
        /// Read-only query that passes the request straight to the repository, converts each domain
        /// record to the service LineItem DTO and copies TotalRows from the query result unchanged,
        /// so any paging or filtering is whatever the repository applies; no session is validated
        /// here.
        /// </summary>
        FindLineItemResponse ILineItemBusiness.FindLineItem(FindLineItemRequest request)
        {
            var queryResult = Repositories.LineItemRepository.FindLineItem(request);

            return new FindLineItemResponse
            {
                Success = true,
                LineItems = Service.Common.Helper.Convert<ILineItem, Service.Common.DTO.LineItem>(queryResult.Records).ToArray(),
                TotalRows = queryResult.TotalRows,
            };
        }

        /// <summary>
        /// Adds one or more lines to a single parent document. existingLineItems is loaded before
        /// ProcessAddLineItem runs, and that method appends each new line to it, so the same list
        /// serves first as the sibling set for sequencing and afterwards as the complete set of
        /// lines handed to ProcessCalculation.
        /// </summary>
        AddLineItemResponse ILineItemBusiness.AddLineItem(AddLineItemRequest request)
        {
            IApplicationSession session;

            // ValidateSession yields the session the UnitOfWork is opened with.
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // The parent is taken from the first request line; if any other line names a
                // different ActionId, ProcessAddLineItem throws before anything is committed.
                List<ILineItem> existingLineItems = 
                    Repositories.LineItemRepository.Find()
                                .Where(li => li.ActionId == request.LineItems.FirstOrDefault().ActionId)
                                .ToList();

                ProcessAddLineItem(request, uow, existingLineItems);

                // The first line also supplies the LineItemType that picks which header is
                // recalculated, so all lines in one request are treated as one document type.
                var line = request.LineItems.First();

                // The response gathers every ILineItem the unit of work holds as new, then adds
                // those registered as updated whose Id is not already among them, so a line that
                // is both new and resequenced appears once, and existing lines renumbered by
                // ChangeSequence come back as well.
                var affectedLineItems = uow.GetItems(TransactionType.New).Where(li => typeof(ILineItem).IsAssignableFrom(li.GetType())).Cast<ILineItem>().ToList();
                var allLineItems = uow.GetItems(TransactionType.Update).Where(li => typeof(ILineItem).IsAssignableFrom(li.GetType())).Cast<ILineItem>().ToList();
                
                affectedLineItems.AddRange(allLineItems.Where(i => !affectedLineItems.Select(x => x.Id).Contains(i.Id)));

                // existingLineItems already contains the new lines at this point, so the header
                // totals cover old and new lines alike.
                ProcessCalculation(existingLineItems, line.ActionId, (TordeMex.LineItemType) line.LineItemType, uow);

                // Committing last writes the lines, any inventory and product changes and the
                // recalculated header together.
                uow.Commit();

                return new AddLineItemResponse
                {
                    Success = true,
                    LineItems = Service.Common.Helper.Convert<ILineItem, Service.Common.DTO.LineItem>(affectedLineItems).ToArray()
                };
            }
        }

        /// <summary>
        /// Updates lines of one parent document and recalculates its header from a merged list: the
        /// lines the repository returns for that ActionId, with each one whose Id was updated in
        /// this unit of work replaced by its updated object.
        /// </summary>
        UpdateLineItemResponse ILineItemBusiness.UpdateLineItem(UpdateLineItemRequest request)
        {
            IApplicationSession session;

            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                ProcessUpdateLineItem(request, uow);

                var lineItems = GetLineItems(request.LineItems.FirstOrDefault().ActionId);

                var line = request.LineItems.First();

                // Only updated items with the first line's ActionId are taken, which keeps lines
                // of other documents registered in the same unit of work out of the merge and out
                // of the response.
                var updatedLineItems = uow.GetItems(TransactionType.Update).Where(li => typeof(ILineItem).IsAssignableFrom(li.GetType())).Cast<ILineItem>().Where(i => i.ActionId == request.LineItems.FirstOrDefault().ActionId).ToList();

                var updatedIds = updatedLineItems.Select(li => li.Id);

                // Example: the repository returns A, B and C and the request updates B; B is
                // removed by Id and the updated B' appended, leaving A, C, B', which is what the
                // totals are computed from (order does not affect the sums).
                lineItems.RemoveAll(li => updatedIds.Contains(li.Id));

                lineItems.AddRange(updatedLineItems);
                
                ProcessCalculation(lineItems.ToList(), line.ActionId, (TordeMex.LineItemType)line.LineItemType, uow);

                uow.Commit();

                return new UpdateLineItemResponse
                {
                    Success = true,
                    LineItems = Service.Common.Helper.Convert<ILineItem, Service.Common.DTO.LineItem>(updatedLineItems).ToArray()
                };
            }
        }

        /// <summary>
        /// Deletes lines and recalculates the header of the document they belong to. The first id's
        /// line is read before removal is registered because its ActionId and LineItemType drive
        /// the recalculation, so only that document's header is recalculated even if later ids
        /// belong elsewhere.
        /// </summary>
        DeleteLineItemResponse ILineItemBusiness.DeleteLineItem(DeleteLineItemRequest request)
        {
            IApplicationSession session;

            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                var lineItem = GetLineItem(request.LineItemIds.FirstOrDefault());
                
                ProcessDeleteLineItem(request, uow);

                var lineItems = GetLineItems(lineItem.ActionId);

                // The deleted lines are dropped from the repository list by Id, so the totals are
                // computed as if the deletion had already been committed.
                lineItems.RemoveAll(li => request.LineItemIds.Contains(li.Id));

                ProcessCalculation(lineItems, lineItem.ActionId, (TordeMex.LineItemType) lineItem.LineItemType, uow);

                uow.Commit();

                return new DeleteLineItemResponse
                {
                    Success = true
                };
            }
        }

        /// <summary>
        /// Reorders existing lines of one document. The lines to move are looked up by Id, and the
        /// sibling set is every line sharing the ActionId of the first one found; no adjacent
        /// record is passed, so MoveUp and AboveParent here swap each line with its previous
        /// neighbour rather than inserting above a chosen line.
        /// </summary>
        public ChangeSequenceResponse ChangeSequence(ChangeSequenceRequest request)
        {
            IApplicationSession session;

            SessionHelper.ValidateSession(request, out session);

            var lineItemsToMove = Repositories.LineItemRepository.Find().Where(l => request.LineItemsIds.Contains(l.Id)).ToList();

            // Both lists are loaded before the unit of work opens; the movers change Sequence on
            // these objects and register them as changed.
            var existingLineItems = Repositories.LineItemRepository.Find().Where(l => l.ActionId == lineItemsToMove.FirstOrDefault().ActionId).ToList();
            
            // Declared outside the using block so the result survives the disposed unit of work
            // and is converted after the commit.
            var reorderedLineItems = new ILineItem[] { };

            using (var uow = new UnitOfWork(session))
            {
                reorderedLineItems = ChangeSequence(lineItemsToMove, existingLineItems, (TordeMex.SequenceCommand)request.SequenceCommand, null, uow);

                uow.Commit();
            }

            return new ChangeSequenceResponse
            {
                Success = true,
                LineItems = Service.Common.Helper.Convert<ILineItem, Service.Common.DTO.LineItem>(reorderedLineItems).ToArray()
            };
        }

        /// <summary>
        /// Records quantities received against purchase order lines inside a unit of work the
        /// caller owns and commits; nothing is committed here. Each listed line is converted to a
        /// domain LineItem, given its new QtyReceived and registered as changed, and the product's
        /// stock is then adjusted from the difference to the stored line.
        /// </summary>
        void ILineItemBusiness.ReceiveLineItems(ReceiveItemRequest request, IUnitOfWork uow)
        {
            var lineItems = Service.Common.Helper.Convert<ILineItem, Domain.DomainObjects.LineItem>(Repositories.LineItemRepository.Find().Where(l => request.ReceiveItems.Select(x => x.Id).Contains(l.Id))).ToList();
            var lineRepo = Repositories.LineItemRepository;
            // The purchase order is used only for its OrderNumber and Id in the audit entry
            // written for each received line.
            var po = Repositories.PurchaseOrderRepository.Find().FirstOrDefault(o => o.Id.Equals(request.PurchaseOrderId));
            var audit = ObjectFactory.Resolve<AuditLogBusiness>();

            foreach (var lineItem in lineItems)
            {
                // Amount replaces QtyReceived rather than being added to it, so it is taken as the
                // line's total received so far; the stock change is worked out from the difference
                // to the stored value.
                lineItem.QtyReceived = request.ReceiveItems.FirstOrDefault(ri => ri.Id == lineItem.Id).Amount;
                uow.RegisterChanged(lineItem, lineRepo);
                
                UpdateProductInventoryOnReceiveItem(lineItem, uow, audit, po);
            }
        }

        /// <summary>
        /// Computes Subtotal and TaxTotal from line sell prices without registering the quote; the
        /// private overload that takes a unit of work calls this and then registers it. Null
        /// Quantity, UnitSell and Discount count as zero, and Discount is a percentage. Example at
        /// a 15% company rate: UnitSell 50, Quantity 2, Discount 10 gives 100 less 10 = 90;
        /// Inclusive adds 90/1.15 ≈ 78.26 to Subtotal and ≈ 11.74 to TaxTotal, Exempt adds 90 with
        /// no tax, and any other TaxType adds 90 plus 13.50 tax.
        /// </summary>
        public void CalculateQuoteHeader(IQuote quote, IEnumerable<ILineItem> existingItems)
        {
            decimal subTotal = decimal.Zero;
            decimal taxTotal = decimal.Zero;

            int[] excludedLineTypes = { (int)TordeMex.LineItemTypeSub.QuoteHeader,
                                      (int)TordeMex.LineItemTypeSub.QuoteFooter,
                                      (int)TordeMex.LineItemTypeSub.Comment, 
                                      (int)TordeMex.LineItemTypeSub.Error };

            // Header, footer, comment and error sub-types carry no price into the totals; an empty
            // or fully excluded list leaves both totals at zero.
            IEnumerable<ILineItem> lineItems = existingItems.Where(li => !excludedLineTypes.Contains(li.LineItemSubType));

            // The rate is read once per call from the company record and applied to every
            // remaining line.
            decimal taxRate = Repositories.CompanyRepository.GetCompany().TaxRate;

            foreach(var item in lineItems)
            {
                decimal itemSubTotal = item.UnitSell.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                decimal discountedAmt = itemSubTotal * (item.Discount.GetValueOrDefault() / 100m);
                decimal totalItemAfterDisc = itemSubTotal - discountedAmt;

                // TaxType decides whether the discounted amount already contains tax (Inclusive,
                // where the tax is backed out of it), carries none (Exempt), or has tax added on
                // top (any other value).
                switch (item.TaxType)
                {
                    case (int)TordeMex.TaxTypes.Inclusive:
                        decimal incItemSubT = totalItemAfterDisc / (1 + taxRate / 100m);
                        decimal incItemTaxAmt = totalItemAfterDisc - incItemSubT;

                        subTotal += incItemSubT;
                        taxTotal += incItemTaxAmt;       
                        break;
                    case (int)TordeMex.TaxTypes.Exempt:
                        subTotal += totalItemAfterDisc;
                        break;
                    default:
                        subTotal += totalItemAfterDisc;
                        taxTotal += totalItemAfterDisc * (taxRate / 100m);
                        break;
                }
            }

            quote.Subtotal = subTotal;
            quote.TaxTotal = taxTotal;
        }

        /// <summary>
        /// Same calculation as CalculateQuoteHeader applied to a work order: sell prices, the same
        /// excluded sub-types and the same three tax branches, with registration left to the
        /// overload that takes a unit of work.
        /// </summary>
        public void CalculateWorkOrderHeader(IWorkOrder workOrder, IEnumerable<ILineItem> existingItems)
        {
            decimal subTotal = decimal.Zero;
            decimal taxTotal = decimal.Zero;

            int[] excludedLineTypes = {(int)TordeMex.LineItemTypeSub.QuoteHeader,
                                      (int)TordeMex.LineItemTypeSub.QuoteFooter,
                                      (int)TordeMex.LineItemTypeSub.Comment, 
                                      (int)TordeMex.LineItemTypeSub.Error };

            IEnumerable<ILineItem> lineItems = existingItems.Where(li => !excludedLineTypes.Contains(li.LineItemSubType));

            decimal taxRate = Repositories.CompanyRepository.GetCompany().TaxRate;

            foreach(var item in lineItems)
            {
                // Work orders, like quotes and invoices, are priced from UnitSell; only the
                // purchase order and supplier invoice calculations use UnitCost.
                decimal itemSubTotal = item.UnitSell.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                decimal discountedAmt = itemSubTotal * (item.Discount.GetValueOrDefault() / 100m);
                decimal totalItemAfterDisc = itemSubTotal - discountedAmt;

                switch (item.TaxType)
                {
                    case (int)TordeMex.TaxTypes.Inclusive:
                        decimal incItemSubT = totalItemAfterDisc / (1 + taxRate / 100m);
                        decimal incItemTaxAmt = totalItemAfterDisc - incItemSubT;

                        subTotal += incItemSubT;
                        taxTotal += incItemTaxAmt;       
                        break;
                    case (int)TordeMex.TaxTypes.Exempt:
                        subTotal += totalItemAfterDisc;
                        break;
                    default:
                        subTotal += totalItemAfterDisc;
                        taxTotal += totalItemAfterDisc * (taxRate / 100m);
                        break;
                }
            }

            workOrder.Subtotal = subTotal;
            workOrder.TaxTotal = taxTotal;
        }

        /// <summary>
        /// Builds a customer credit note from an invoice. Each line of the invoice is converted to
        /// a DTO and given a fresh Id. It is then moved to the credit note, given the negated
        /// quantity and a zero QtyReceived, and registered as new in the caller's unit of work,
        /// which the caller commits. When the invoice has no lines, nothing is registered,
        /// OnInvoiceCredit is not called, and an empty list is returned.
        /// </summary>
        public IList<ILineItem> CreateCreditNoteLineItems(Guid invoiceId, IInvoice creditNote, UnitOfWork uow)
        {
            var lineRepo = Repositories.LineItemRepository;

            var lineItems = lineRepo.Find().Where(li => li.ActionId.Equals(invoiceId));

            IList<ILineItem> creditLineItems = new List<ILineItem>();

            if (lineItems.Any())
            {
                var lineList = Service.Common.Helper.Convert<ILineItem, Service.Common.DTO.LineItem>(lineItems).ToList();
                
                lineList.ForEach(line =>
                                     {
                                         int absoluteOne = -1;

                                         line.Id = Guid.NewGuid();
                                         line.ActionId = creditNote.Id;
                                         // Multiplying by -1 flips the sign: an invoice line of 3
                                         // becomes -3 on the credit note, which turns the credit
                                         // note's line amounts negative when its header is
                                         // calculated.
                                         line.Quantity = line.Quantity * absoluteOne;
                                         line.QtyReceived = 0;
                                         
                                         var cl = CreateNewLineItem(line);
                                         uow.RegisterNew(cl, lineRepo);
                                         creditLineItems.Add(cl);
                                     }
                             );

                // Stock is restored from the original invoice's stored lines (ActionId equal to
                // invoiceId), so each product's QoH rises by the quantity that was originally
                // invoiced.
                OnInvoiceCredit(invoiceId, creditNote, uow);
            }

            return creditLineItems;
        }

        /// <summary>
        /// Supplier counterpart of the invoice overload: it copies and negates the supplier
        /// invoice's lines onto the supplier credit note the same way, then OnSupplierInvoiceCredit
        /// lowers stock for the returned items; no lines means nothing is registered and an empty
        /// list comes back.
        /// </summary>
        public IList<ILineItem> CreateCreditNoteLineItems(Guid invoiceId, ISupplierInvoice creditNote, UnitOfWork uow)
        {
            var lineRepo = Repositories.LineItemRepository;

            var lineItems = lineRepo.Find().Where(li => li.ActionId.Equals(invoiceId));

            IList<ILineItem> creditLineItems = new List<ILineItem>();

            if (lineItems.Any())
            {
                var lineList = Service.Common.Helper.Convert<ILineItem, Service.Common.DTO.LineItem>(lineItems).ToList();
                
                lineList.ForEach(line =>
                                     {
                                         int absoluteOne = -1;

                                         line.Id = Guid.NewGuid();
                                         line.ActionId = creditNote.Id;
                                         line.Quantity = line.Quantity * absoluteOne;
                                         line.QtyReceived = 0;
                                         
                                         var cl = CreateNewLineItem(line);
                                         uow.RegisterNew(cl, lineRepo);
                                         creditLineItems.Add(cl);
                                     }
                             );
                
                OnSupplierInvoiceCredit(invoiceId, creditNote, uow);
            }

            return creditLineItems;
        }

        /// <summary>
        /// Applies the inventory side effects of voiding a header: a purchase order gives back its
        /// on-order quantities and an invoice returns its quantities to stock, while any other line
        /// item type falls through the switch with no effect. Changes are only registered in the
        /// caller's unit of work.
        /// </summary>
        public void HeaderTransactionVoid(TordeMex.LineItemType lineItemType, Guid actionId, UnitOfWork uow)
        {
            switch (lineItemType)
            {
                case TordeMex.LineItemType.PurchaseOrder:
                    OnPurchaseOrderVoid(actionId, uow);
                    break;
                case TordeMex.LineItemType.Invoice:
                    OnInvoiceVoid(actionId, uow);
                    break;
            }
        }

        #endregion

        #region Process Method

        #region Add


        /// <summary>
        /// Registers the new lines of one document and everything that follows from them, without
        /// committing. existingLineItems must be non-null and hold the document's current lines,
        /// since each new line is appended to it and sequenced against it. All request lines must
        /// share the first line's ActionId, otherwise InvalidOperationException is thrown before
        /// any line is registered.
        /// </summary>
        public void ProcessAddLineItem(AddLineItemRequest request, IUnitOfWork uow, List<ILineItem> existingLineItems)
        {
            if(existingLineItems == null)
            {
                throw new ArgumentNullException("existingLineItems");
            }
            var lineItemRepo = Repositories.LineItemRepository;
            var prodInvRepo = Repositories.ProductRepository;
            var actionId = request.LineItems.FirstOrDefault().ActionId;
            if (request.LineItems.Any(li => li.ActionId != actionId))
            {
                throw new InvalidOperationException("Mismatch actionId");
            }
            var company = Repositories.CompanyRepository.GetCompany();
            // Lines are handled one at a time, so a later line in the same request is positioned
            // relative to lines added earlier in the loop.
            foreach (var item in request.LineItems)
            {
                // Validation runs before the line is built, and the line's own amounts are then
                // calculated with the company tax rate before it is registered.
                ValidationHelper.EnsureFieldValid(item);
                var lineItem = CreateNewLineItem(item);
                CalculationHelper.CalculateLineItem(lineItem, company.TaxRate);

                uow.RegisterNew(lineItem, lineItemRepo);
                // Appending before ChangeSequence makes the new line part of the sibling list
                // being renumbered and leaves it in the list AddLineItem later passes to
                // ProcessCalculation.
                existingLineItems.Add(lineItem);
                // InsertAt defaults to MoveBottom; AdjuscentRecordId only matters for MoveUp and
                // AboveParent, where a matching record makes the line take that record's place
                // just above it.
                ChangeSequence(new[] { lineItem }, existingLineItems, request.InsertAt ?? TordeMex.SequenceCommand.MoveBottom, request.AdjuscentRecordId, uow);
                // Inventory is touched only when the request asks for it, and then only for lines
                // linked to a product found in the inventory repository.
                if (request.UpdateInventory)
                {
                    UpdateProductInventoryOnAddLine(lineItem, uow);
                }

                // Only Item sub-type lines can create or reuse a product; the line is then linked
                // by writing the product's code and Id onto the line object already registered as
                // new.
                if (request.AddItemToProductList && item.LineItemSubType == (int)TordeMex.LineItemTypeSub.Item)
                {
                    var product = AddItemToProductList(item, uow as UnitOfWork);

                    lineItem.ProductCode = product.ProductCode;
                    lineItem.ProductId = product.Id;
                }
            }
        }

        /// <summary>
        /// Finds a product matching the line by description (case-insensitive), category and
        /// default supplier and returns it if present; otherwise it creates one in the same unit of
        /// work. A created product is returned from the unit of work's new items, so it can be
        /// linked before anything is committed.
        /// </summary>
        private IProductItem AddItemToProductList(Service.Common.DTO.LineItem item, UnitOfWork uow)
        {
            var existing =
                Repositories.ProductRepository.Find()
                            .FirstOrDefault(
                                x =>
                                x.ProductDescription.Equals(item.ProductDescription,
                                                            StringComparison.InvariantCultureIgnoreCase) &&
                                x.CategoryId == item.CategoryId && x.DefaultSupplierId == item.SupplierId);

            if(existing == null)
            {
                var productItem = Service.Common.DTO.ProductItem.CreateNew();
                // The Id from CreateNew is captured before Convert and written back after it, so
                // whatever Convert assigns, the product keeps the Id that is searched for in the
                // unit of work below.
                var id = productItem.Id;
                Service.Common.Helper.Convert(item, productItem);

                productItem.Id = id;

                // Set to the literal "<<Generated>>"; ProcessAddLineItem copies onto the line the
                // ProductCode of the object found in the unit of work, whatever
                // ProcessAddProductItem leaves there.
                productItem.ProductCode = "<<Generated>>";
                productItem.DefaultSupplierId = item.SupplierId;
                productItem.InternalType = (int)TordeMex.ProductInternalTypes.Stock;

                // Average costing makes a Stock product type; every other costing type makes
                // NonStock. InternalType is Stock in both cases.
                if (item.CostingType == (int)TordeMex.ItemCostingTypes.Average)
                {
                    productItem.ProductType = (int)TordeMex.ProductItemTypes.Stock;
                }
                else
                {
                    productItem.ProductType = (int)TordeMex.ProductItemTypes.NonStock;
                }

                var business = new ProductItemBusiness();
                business.ProcessAddProductItem(new AddProductItemRequest {Products = new[] {productItem}}, uow);

                // Looked up among items registered as new by the Id kept above; the as cast yields
                // null if that object is not an IProductItem.
                return
                    uow.GetItems(TransactionType.New).FirstOrDefault(x => x.Id == productItem.Id) as IProductItem;
            }

            return existing;
        }

        /// <summary>
        /// Dispatches the stock effect of a newly added line by document type: purchase orders
        /// raise QtyOnOrder, work orders raise QtyAllocated and invoices lower QoH with an audit
        /// entry. Lines without a ProductId or whose product is not in the inventory repository
        /// leave inventory unchanged, and so do lines of any other document type.
        /// </summary>
        private void UpdateProductInventoryOnAddLine(ILineItem lineItem, IUnitOfWork uow)
        {
            IProductInventoryItem item = null;

            if (lineItem.ProductId.HasValue)
            {
                item = Repositories.ProductInventoryRepository.Find().FirstOrDefault(i => i.Id == lineItem.ProductId);
            }

            if (item == null)
            {
                return;
            }

            var audit = ObjectFactory.Resolve<AuditLogBusiness>();

            switch ((TordeMex.LineItemType)lineItem.LineItemType)
            {
                case TordeMex.LineItemType.PurchaseOrder:
                    UpdateProductOnAddOrderLine(item, lineItem, uow);
                    break;
                case TordeMex.LineItemType.WorkOrder:
                    UpdateProductOnAddWorkOrderLine(item, lineItem, uow);
                    break;
                case TordeMex.LineItemType.Invoice:
                    // Invoice lines need the invoice header for the audit entry's invoice number
                    // and document Id.
                    var invoice = GetInvoice(lineItem.ActionId);
                    UpdateProductOnAddInvoiceLine(item, lineItem, uow, audit, invoice);
                    break;
            }
        }

        #endregion

        #region Edit

        /// <summary>
        /// Edit counterpart of UpdateProductInventoryOnAddLine. The stored version of the line is
        /// fetched by Id and passed along with the edited one, so each handler applies only the
        /// difference between old and new quantities. Supplier invoices are handled here but not on
        /// add, and quotes and templates have no stock effect.
        /// </summary>
        private void UpdateProductInventoryOnEditLine(ILineItem lineItem, IUnitOfWork uow)
        {
            IProductInventoryItem item = null;

            if (lineItem.ProductId.HasValue)
            {
                item = Repositories.ProductInventoryRepository.Find().FirstOrDefault(i => i.Id == lineItem.ProductId);
            }

            if (item == null)
            {
                return;
            }

            var audit = ObjectFactory.Resolve<AuditLogBusiness>();

            // Read from the repository by Id; the handlers below treat this object as the line's
            // values before the edit.
            ILineItem existing = Repositories.LineItemRepository.Find().FirstOrDefault(l => l.Id.Equals(lineItem.Id));

            switch ((TordeMex.LineItemType)lineItem.LineItemType)
            {
                case TordeMex.LineItemType.PurchaseOrder:
                    UpdateProductOnEditOrderLine(item, existing, lineItem, uow);
                    break;
                case TordeMex.LineItemType.WorkOrder:
                    UpdateProductOnEditWorkOrderLine(item, existing, lineItem, uow);
                    break;
                case TordeMex.LineItemType.Invoice:
                    UpdateProductOnEditInvoicedLine(item, existing, lineItem, uow);
                    break;
                case TordeMex.LineItemType.SupplierInvoice:
                    var invoice = GetSupplierInvoice(lineItem.ActionId);
                    UpdateProductOnEditSupplierInvoicedLine(item, existing, lineItem, uow, audit, invoice);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Applies a receipt to inventory using the stored line's Quantity and QtyReceived as the
        /// previous values. The on-order count is corrected for any quantity change and reduced by
        /// what has newly arrived, and the same newly received amount is added to QoH. Example:
        /// stored Quantity 10 received 2, incoming Quantity 10 received 5: QtyOnOrder changes by
        /// -10 + 10 - 3 = -3 and QoH by +3, and the audit entry records the received total of 5
        /// with the PO number.
        /// </summary>
        private void UpdateProductInventoryOnReceiveItem(Domain.DomainObjects.LineItem lineItem, IUnitOfWork uow, IAuditLogBusiness audit, IPurchaseOrder po)
        {
            IProductInventoryItem item = null;

            if (lineItem.ProductId.HasValue)
            {
                item = Repositories.ProductInventoryRepository.Find().FirstOrDefault(i => i.Id == lineItem.ProductId);
            }

            if (item == null)
            {
                return;
            }
            
            // existing is dereferenced without a null check, so the line must already be stored.
            var existing = Repositories.LineItemRepository.Find().FirstOrDefault(l => l.Id.Equals(lineItem.Id));

            item.QtyOnOrder -= existing.Quantity.GetValueOrDefault();
            item.QtyOnOrder += lineItem.Quantity.GetValueOrDefault();
            item.QtyOnOrder -= lineItem.QtyReceived.GetValueOrDefault() - existing.QtyReceived.GetValueOrDefault();
            item.QoH += lineItem.QtyReceived.GetValueOrDefault() - existing.QtyReceived.GetValueOrDefault();

            uow.RegisterChanged(item, Repositories.ProductInventoryRepository);

            audit.AuditLog(
                Service.Common.DTO.AuditLog.CreateNewAuditLog(string.Format("Item received {0} {1}. PO# {2}", lineItem.QtyReceived, lineItem.Unit, po.OrderNumber), 
                (int)TordeMex.AuditLog.Inventory, item.Id, (int)TordeMex.DocTypes.PurchaseOrder, po.Id), uow);
        }

        /// <summary>
        /// A new purchase order line puts its whole quantity on order, with null counting as zero.
        /// </summary>
        private void UpdateProductOnAddOrderLine(IProductInventoryItem item, ILineItem lineItem, IUnitOfWork uow)
        {
            item.QtyOnOrder += lineItem.Quantity.GetValueOrDefault();

            uow.RegisterChanged(item, Repositories.ProductInventoryRepository);
        }

        /// <summary>
        /// Replaces the line's old on-order contribution with the new one and moves newly received
        /// units from on order to on hand. Example: stored Quantity 10 received 0, edited to
        /// Quantity 12 received 4: QtyOnOrder changes by -10 + 12 - 4 = -2 and QoH by +4. A lowered
        /// QtyReceived moves units back the other way.
        /// </summary>
        private void UpdateProductOnEditOrderLine(IProductInventoryItem item, ILineItem existing, ILineItem lineItem, IUnitOfWork uow)
        {
            item.QtyOnOrder -= existing.Quantity.GetValueOrDefault();
            item.QtyOnOrder += lineItem.Quantity.GetValueOrDefault();
            item.QtyOnOrder -= lineItem.QtyReceived.GetValueOrDefault() - existing.QtyReceived.GetValueOrDefault();
            item.QoH += lineItem.QtyReceived.GetValueOrDefault() - existing.QtyReceived.GetValueOrDefault();

            uow.RegisterChanged(item, Repositories.ProductInventoryRepository);
        }

        /// <summary>
        /// A new work order line reserves its quantity by raising QtyAllocated; QoH is left as it
        /// is.
        /// </summary>
        private void UpdateProductOnAddWorkOrderLine(IProductInventoryItem item, ILineItem lineItem, IUnitOfWork uow)
        {
            item.QtyAllocated += lineItem.Quantity.GetValueOrDefault();

            uow.RegisterChanged(item, Repositories.ProductInventoryRepository);
        }

        /// <summary>
        /// Swaps the old allocation for the new one, e.g. 5 edited to 8 raises QtyAllocated by 3.
        /// </summary>
        private void UpdateProductOnEditWorkOrderLine(IProductInventoryItem item, ILineItem existing, ILineItem lineItem, IUnitOfWork uow)
        {
            item.QtyAllocated -= existing.Quantity.GetValueOrDefault();
            item.QtyAllocated += lineItem.Quantity.GetValueOrDefault();

            uow.RegisterChanged(item, Repositories.ProductInventoryRepository);
        }

        /// <summary>
        /// Invoiced quantity leaves stock at once: QoH drops by the line quantity and the change is
        /// audited with the invoice number, so invoice must be non-null.
        /// </summary>
        private void UpdateProductOnAddInvoiceLine(IProductInventoryItem item, ILineItem lineItem, IUnitOfWork uow, IAuditLogBusiness audit, IInvoice invoice)
        {
            item.QoH -= lineItem.Quantity.GetValueOrDefault();

            uow.RegisterChanged(item, Repositories.ProductInventoryRepository);

            audit.AuditLog(
                Service.Common.DTO.AuditLog.CreateNewAuditLog(string.Format("Item invoiced {0} {1}. INV# {2}", lineItem.Quantity, lineItem.Unit, invoice.InvoiceNumber),
                (int)TordeMex.AuditLog.Inventory, item.Id, (int)TordeMex.DocTypes.Invoice, invoice.Id), uow);
        }

        /// <summary>
        /// Puts the old invoiced quantity back and takes the new one out, e.g. 5 edited to 8 lowers
        /// QoH by 3; unlike adding an invoice line, this writes no audit entry.
        /// </summary>
        private void UpdateProductOnEditInvoicedLine(IProductInventoryItem item, ILineItem existing, ILineItem lineItem, IUnitOfWork uow)
        {
            item.QoH += existing.Quantity.GetValueOrDefault();
            item.QoH -= lineItem.Quantity.GetValueOrDefault();

            uow.RegisterChanged(item, Repositories.ProductInventoryRepository);
        }

        /// <summary>
        /// Only credit notes affect stock; edits to other supplier invoice types change nothing
        /// here. Lines made by CreateCreditNoteLineItems hold negated quantities, so QoH moves by
        /// new minus old: editing from -3 to -5 lowers QoH by 2. The audit text shows the new
        /// quantity with its sign flipped back, here 5.
        /// </summary>
        private void UpdateProductOnEditSupplierInvoicedLine(IProductInventoryItem item, ILineItem existing, ILineItem lineItem, IUnitOfWork uow, IAuditLogBusiness audit, ISupplierInvoice invoice)
        {
            if(invoice.InvoiceType == (int)TordeMex.SupplierInvoiceType.CreditNote)
            {
                item.QoH -= existing.Quantity.GetValueOrDefault();
                item.QoH += lineItem.Quantity.GetValueOrDefault();

                uow.RegisterChanged(item, Repositories.ProductInventoryRepository);

                audit.AuditLog(
                    Service.Common.DTO.AuditLog.CreateNewAuditLog(string.Format("Returned item qty changed to: {0}. CN# {1}", lineItem.Quantity.GetValueOrDefault() * -1, invoice.SupplierInvoiceNumber),
                    (int)TordeMex.AuditLog.Inventory, item.Id, (int)TordeMex.DocTypes.SupplierInvoice, invoice.Id), uow);
            }
        }

        /// <summary>
        /// Registers new quote lines after checking that they share one ActionId and that each
        /// passes field validation; unlike ProcessAddLineItem it does no line calculation,
        /// sequencing or inventory work.
        /// </summary>
        private void ProcessAddQuoteLineItem(AddLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            var quoteId = request.LineItems.FirstOrDefault().ActionId;
            if(request.LineItems.Any(li => li.ActionId != quoteId))
            {
                throw new InvalidOperationException("Mismatch actionId");
            }
            foreach(var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = CreateNewLineItem(item);
                uow.RegisterNew(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Work order version of the register-only add: shared-ActionId check, validation and
        /// registration.
        /// </summary>
        private void ProcessAddWorkOrderLineItem(AddLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            var workOrderId = request.LineItems.FirstOrDefault().ActionId;
            if (request.LineItems.Any(li => li.ActionId != workOrderId))
            {
                throw new InvalidOperationException("Mismatch actionId");
            }
            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = CreateNewLineItem(item);
                uow.RegisterNew(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Registers purchase order lines after field validation; this variant has no check that
        /// the lines share one ActionId.
        /// </summary>
        private void ProcessAddPurchaseOrderLineItem(AddLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            
            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = CreateNewLineItem(item);
                uow.RegisterNew(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Invoice version of the register-only add, with the shared-ActionId check.
        /// </summary>
        private void ProcessAddInvoiceLineItem(AddLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            var invoiceId = request.LineItems.FirstOrDefault().ActionId;
            if (request.LineItems.Any(li => li.ActionId != invoiceId))
            {
                throw new InvalidOperationException("Mismatch actionId");
            }
            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = CreateNewLineItem(item);
                uow.RegisterNew(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Supplier invoice version of the register-only add, with the shared-ActionId check.
        /// </summary>
        private void ProcessAddSupplierInvoiceLineItem(AddLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            var invoiceId = request.LineItems.FirstOrDefault().ActionId;
            if (request.LineItems.Any(li => li.ActionId != invoiceId))
            {
                throw new InvalidOperationException("Mismatch actionId");
            }
            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = CreateNewLineItem(item);
                uow.RegisterNew(lineItem, lineItemRepo);
            }
        }

        #region Update
        /// <summary>
        /// Registers edited lines of one document. Each line object is built fresh from the request
        /// DTO rather than loaded, so the stored values are replaced by what Convert copies from
        /// the request. Its amounts are recalculated with the company tax rate, it is registered as
        /// changed, and inventory is adjusted against the stored line. Lines with differing
        /// ActionIds throw InvalidOperationException before any registration.
        /// </summary>
        public void ProcessUpdateLineItem(UpdateLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            var quoteId = request.LineItems.FirstOrDefault().ActionId;
            if(request.LineItems.Any(li => li.ActionId != quoteId))
            {
                throw new InvalidOperationException("Mismatch ActionId");
            }
            var company = Repositories.CompanyRepository.GetCompany();
            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);
                
                ILineItem lineItem = GetLineItemToUpdate(item);

                CalculationHelper.CalculateLineItem(lineItem, company.TaxRate);
                uow.RegisterChanged(lineItem, lineItemRepo);
                
                // Runs after the calculation, so the inventory handler sees the recalculated line
                // next to the stored one.
                UpdateProductInventoryOnEditLine(lineItem, uow);
            }
        }

        /// <summary>
        /// Update counterpart of ProcessAddQuoteLineItem: shared-ActionId check, validation and
        /// change registration, with no recalculation or inventory work.
        /// </summary>
        private void ProcessUpdateQuoteLineItem(UpdateLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            var quoteId = request.LineItems.FirstOrDefault().ActionId;
            if (request.LineItems.Any(li => li.ActionId != quoteId))
            {
                throw new InvalidOperationException("Mismatch ActionId");
            }
            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = GetLineItemToUpdate(item);
                uow.RegisterChanged(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Work order version of the register-only update, with the shared-ActionId check.
        /// </summary>
        private void ProcessUpdateWorkOrderLineItem(UpdateLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            var workOrderId = request.LineItems.FirstOrDefault().ActionId;
            if (request.LineItems.Any(li => li.ActionId != workOrderId))
            {
                throw new InvalidOperationException("Mismatch ActionId");
            }
            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = GetLineItemToUpdate(item);
                uow.RegisterChanged(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Purchase order version of the register-only update, validating each line but not
        /// checking that they share an ActionId.
        /// </summary>
        private void ProcessUpdatePurchaseOrderLineItem(UpdateLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;

            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = GetLineItemToUpdate(item);
                uow.RegisterChanged(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Supplier invoice version of the register-only update, likewise without the
        /// shared-ActionId check.
        /// </summary>
        private void ProcessUpdateSupplierInvoiceLineItem(UpdateLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;

            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = GetLineItemToUpdate(item);
                uow.RegisterChanged(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Invoice version of the register-only update, with the shared-ActionId check.
        /// </summary>
        private void ProcessUpdateInvoiceLineItem(UpdateLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;
            var invoiceId = request.LineItems.FirstOrDefault().ActionId;
            if (request.LineItems.Any(li => li.ActionId != invoiceId))
            {
                throw new InvalidOperationException("Mismatch ActionId");
            }
            foreach (var item in request.LineItems)
            {
                ValidationHelper.EnsureFieldValid(item);

                ILineItem lineItem = GetLineItemToUpdate(item);
                uow.RegisterChanged(lineItem, lineItemRepo);
            }
        }
        #endregion

        /// <summary>
        /// Registers removal of every stored line whose Id appears in the request. Ids with no
        /// stored line are ignored, and a repeated id still removes its line once because the
        /// filter runs over stored lines. This method registers no inventory change for deleted
        /// lines.
        /// </summary>
        public void ProcessDeleteLineItem(DeleteLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;

            var existingItems = lineItemRepo.Find().Where(l => request.LineItemIds.Contains(l.Id));
            foreach (var lineItem in existingItems)
            {
                uow.RegisterRemoved(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Same filter and removal as ProcessDeleteLineItem; the document type makes no difference
        /// to how lines are removed.
        /// </summary>
        public void ProcessDeleteQuoteLineItem(DeleteLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;

            var existingItems = lineItemRepo.Find().Where(l => request.LineItemIds.Contains(l.Id));
            foreach (var lineItem in existingItems)
            {
                uow.RegisterRemoved(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Same removal as ProcessDeleteLineItem, for work order lines.
        /// </summary>
        public void ProcessDeleteWorkOrderLineItem(DeleteLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;

            var existingItems = lineItemRepo.Find().Where(l => request.LineItemIds.Contains(l.Id));
            foreach (var lineItem in existingItems)
            {
                uow.RegisterRemoved(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Same removal as ProcessDeleteLineItem, for invoice lines.
        /// </summary>
        public void ProcessDeleteInvoiceLineItem(DeleteLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;

            var existingItems = lineItemRepo.Find().Where(l => request.LineItemIds.Contains(l.Id));
            foreach (var lineItem in existingItems)
            {
                uow.RegisterRemoved(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Same removal as ProcessDeleteLineItem, for purchase order lines.
        /// </summary>
        public void ProcessDeletePurchaseOrderLineItem(DeleteLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;

            var existingItems = lineItemRepo.Find().Where(l => request.LineItemIds.Contains(l.Id));
            foreach (var lineItem in existingItems)
            {
                uow.RegisterRemoved(lineItem, lineItemRepo);
            }
        }

        /// <summary>
        /// Same removal as ProcessDeleteLineItem, for supplier invoice lines.
        /// </summary>
        public void ProcessDeleteSupplierInvoiceLineItem(DeleteLineItemRequest request, IUnitOfWork uow)
        {
            var lineItemRepo = Repositories.LineItemRepository;

            var existingItems = lineItemRepo.Find().Where(l => request.LineItemIds.Contains(l.Id));
            foreach (var lineItem in existingItems)
            {
                uow.RegisterRemoved(lineItem, lineItemRepo);
            }
        }

        #endregion

        /// <summary>
        /// Builds a fresh domain LineItem and fills it from the DTO through Helper.Convert, so its
        /// Id and ActionId are whatever the request carries.
        /// </summary>
        private ILineItem CreateNewLineItem(Service.Common.DTO.LineItem source)
        {
            var lineItem = new Domain.DomainObjects.LineItem();

            Service.Common.Helper.Convert(source, lineItem);

            return lineItem;
        }

        /// <summary>
        /// Same construction as CreateNewLineItem; the result is registered as changed rather than
        /// new, so the DTO must carry the Id of an existing line.
        /// </summary>
        private ILineItem GetLineItemToUpdate(Service.Common.DTO.LineItem source)
        {
            var lineItem = new Domain.DomainObjects.LineItem();
            Service.Common.Helper.Convert(source, lineItem);

            return lineItem;
        }

        /// <summary>
        /// Recalculates and registers the header of the document a set of lines belongs to, loading
        /// that header by actionId. lineItems must be the document's complete set of lines, because
        /// each total is rebuilt from scratch rather than adjusted. A type outside the eight
        /// handled cases throws NotSupportedException.
        /// </summary>
        public void ProcessCalculation(IList<ILineItem> lineItems, Guid actionId, TordeMex.LineItemType lineItemType, IUnitOfWork uow)
        {
            switch (lineItemType)
            {
                case TordeMex.LineItemType.Quote:
                    var quote = GetQuote(actionId);
                    CalculateQuoteHeader(quote, lineItems, uow);
                    break;
                case TordeMex.LineItemType.QuoteTemplate:
                    var quoteTemplate = GetQuoteTemplate(actionId);
                    CalculateQuoteTemplateHeader(quoteTemplate, lineItems, uow);
                    break;
                case TordeMex.LineItemType.WorkOrder:
                    var workOrder = GetWorOrder(actionId);
                    CalculateWorkOrderHeader(workOrder, lineItems, uow);
                    break;
                case TordeMex.LineItemType.WorkOrderTemplate:
                    var workOrderTemplate = GetWorOrderTemplate(actionId);
                    CalculateWorkOrderTemplateHeader(workOrderTemplate, lineItems, uow);
                    break;
                case TordeMex.LineItemType.PurchaseOrder:
                    var purchaseOrder = GetPurchaseOrder(actionId);
                    CalculatePurchaseOrderHeader(purchaseOrder, lineItems, uow);
                    break;
                case TordeMex.LineItemType.Invoice:
                    var invoice = GetInvoice(actionId);
                    CalculateInvoiceHeader(invoice, lineItems, uow);
                    break;
                case TordeMex.LineItemType.InvoiceTemplate:
                    var invoiceTemplate = GetInvoiceTemplate(actionId);
                    CalculateInvoiceTemplateHeader(invoiceTemplate, lineItems, uow);
                    break;
                case TordeMex.LineItemType.SupplierInvoice:
                    var supplierInvoice = GetSupplierInvoice(actionId);
                    CalculateSupplierInvoiceHeader(supplierInvoice, lineItems, uow);
                    break;
                default:
                    throw new NotSupportedException("LineItemType");
            }
        }

        /// <summary>
        /// The quote and work order overloads call the shared public calculation and then register
        /// the header; uow is used without a null check here, so it must be supplied.
        /// </summary>
        private void CalculateQuoteHeader(IQuote quote, IEnumerable<ILineItem> existingItems, IUnitOfWork uow)
        {
            CalculateQuoteHeader(quote, existingItems);
            uow.RegisterChanged(quote, Repositories.QuoteRepository);
        }

        /// <summary>
        /// Same totals as CalculateQuoteHeader, stored on a quote template; registration is skipped
        /// when uow is null, so the method can also just compute the values.
        /// </summary>
        private void CalculateQuoteTemplateHeader(IQuoteTemplate quoteTemplate, IList<ILineItem> existingItems, IUnitOfWork uow)
        {
            decimal subTotal = decimal.Zero;
            decimal taxTotal = decimal.Zero;

            int[] excludedLineTypes = { (int)TordeMex.LineItemTypeSub.QuoteHeader,
                                      (int)TordeMex.LineItemTypeSub.QuoteFooter,
                                      (int)TordeMex.LineItemTypeSub.Comment, 
                                      (int)TordeMex.LineItemTypeSub.Error };

            IEnumerable<ILineItem> lineItems = existingItems.Where(li => !excludedLineTypes.Contains(li.LineItemSubType));

            decimal taxRate = Repositories.CompanyRepository.GetCompany().TaxRate;

            foreach(var item in lineItems)
            {
                decimal itemSubTotal = item.UnitSell.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                decimal discountedAmt = itemSubTotal * (item.Discount.GetValueOrDefault() / 100m);
                decimal totalItemAfterDisc = itemSubTotal - discountedAmt;

                switch (item.TaxType)
                {
                    case (int)TordeMex.TaxTypes.Inclusive:
                        decimal incItemSubT = totalItemAfterDisc / (1 + taxRate / 100m);
                        decimal incItemTaxAmt = totalItemAfterDisc - incItemSubT;

                        subTotal += incItemSubT;
                        taxTotal += incItemTaxAmt;       
                        break;
                    case (int)TordeMex.TaxTypes.Exempt:
                        subTotal += totalItemAfterDisc;
                        break;
                    default:
                        subTotal += totalItemAfterDisc;
                        taxTotal += totalItemAfterDisc * (taxRate / 100m);
                        break;
                }
            }

            quoteTemplate.Subtotal = subTotal;
            quoteTemplate.TaxTotal = taxTotal;

            if (uow != null)
            {
                uow.RegisterChanged(quoteTemplate, Repositories.QuoteTemplate);
            }
        }

        /// <summary>
        /// Work order header with registration; the figures come from the public overload.
        /// </summary>
        private void CalculateWorkOrderHeader(IWorkOrder workOrder, IEnumerable<ILineItem> existingItems, IUnitOfWork uow)
        {
            CalculateWorkOrderHeader(workOrder, existingItems);
            uow.RegisterChanged(workOrder, Repositories.WorkOrderRepository);
        }

        /// <summary>
        /// Work order template version, priced from UnitSell and registered only when uow is
        /// supplied.
        /// </summary>
        private void CalculateWorkOrderTemplateHeader(IWorkOrderTemplate workOrderTemplate, IList<ILineItem> existingItems, IUnitOfWork uow)
        {
            decimal subTotal = decimal.Zero;
            decimal taxTotal = decimal.Zero;

            int[] excludedLineTypes = { (int)TordeMex.LineItemTypeSub.QuoteHeader,
                                      (int)TordeMex.LineItemTypeSub.QuoteFooter,
                                      (int)TordeMex.LineItemTypeSub.Comment, 
                                      (int)TordeMex.LineItemTypeSub.Error };

            IEnumerable<ILineItem> lineItems = existingItems.Where(li => !excludedLineTypes.Contains(li.LineItemSubType));

            decimal taxRate = Repositories.CompanyRepository.GetCompany().TaxRate;

            foreach(var item in lineItems)
            {
                decimal itemSubTotal = item.UnitSell.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                decimal discountedAmt = itemSubTotal * (item.Discount.GetValueOrDefault() / 100m);
                decimal totalItemAfterDisc = itemSubTotal - discountedAmt;

                switch (item.TaxType)
                {
                    case (int)TordeMex.TaxTypes.Inclusive:
                        decimal incItemSubT = totalItemAfterDisc / (1 + taxRate / 100m);
                        decimal incItemTaxAmt = totalItemAfterDisc - incItemSubT;

                        subTotal += incItemSubT;
                        taxTotal += incItemTaxAmt;       
                        break;
                    case (int)TordeMex.TaxTypes.Exempt:
                        subTotal += totalItemAfterDisc;
                        break;
                    default:
                        subTotal += totalItemAfterDisc;
                        taxTotal += totalItemAfterDisc * (taxRate / 100m);
                        break;
                }
            }

            workOrderTemplate.Subtotal = subTotal;
            workOrderTemplate.TaxTotal = taxTotal;

            if (uow != null)
            {
                uow.RegisterChanged(workOrderTemplate, Repositories.WorkOrderTemplate);
            }
        }

        /// <summary>
        /// Invoice totals from UnitSell, with the same exclusions and tax branches. It is public
        /// and accepts a null uow, so callers outside ProcessCalculation can compute an invoice's
        /// totals without registering it.
        /// </summary>
        public void CalculateInvoiceHeader(IInvoice invoice, IEnumerable<ILineItem> existingItems, IUnitOfWork uow)
        {
            decimal subTotal = decimal.Zero;
            decimal taxTotal = decimal.Zero;

            int[] excludedLineTypes = { (int)TordeMex.LineItemTypeSub.QuoteHeader,
                                      (int)TordeMex.LineItemTypeSub.QuoteFooter,
                                      (int)TordeMex.LineItemTypeSub.Comment, 
                                      (int)TordeMex.LineItemTypeSub.Error };

            IEnumerable<ILineItem> lineItems = existingItems.Where(li => !excludedLineTypes.Contains(li.LineItemSubType));

            decimal taxRate = Repositories.CompanyRepository.GetCompany().TaxRate;

            foreach(var item in lineItems)
            {
                decimal itemSubTotal = item.UnitSell.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                decimal discountedAmt = itemSubTotal * (item.Discount.GetValueOrDefault() / 100m);
                decimal totalItemAfterDisc = itemSubTotal - discountedAmt;

                switch (item.TaxType)
                {
                    case (int)TordeMex.TaxTypes.Inclusive:
                        decimal incItemSubT = totalItemAfterDisc / (1 + taxRate / 100m);
                        decimal incItemTaxAmt = totalItemAfterDisc - incItemSubT;

                        subTotal += incItemSubT;
                        taxTotal += incItemTaxAmt;       
                        break;
                    case (int)TordeMex.TaxTypes.Exempt:
                        subTotal += totalItemAfterDisc;
                        break;
                    default:
                        subTotal += totalItemAfterDisc;
                        taxTotal += totalItemAfterDisc * (taxRate / 100m);
                        break;
                }
            }

            invoice.Subtotal = subTotal;
            invoice.TaxTotal = taxTotal;

            if (uow != null)
            {
                uow.RegisterChanged(invoice, Repositories.InvoiceRepository);
            }
        }

        /// <summary>
        /// Invoice template version, with the same null-tolerant registration.
        /// </summary>
        private void CalculateInvoiceTemplateHeader(IInvoiceTemplate invTemplate, IList<ILineItem> existingItems, IUnitOfWork uow)
        {
            decimal subTotal = decimal.Zero;
            decimal taxTotal = decimal.Zero;

            int[] excludedLineTypes = { (int)TordeMex.LineItemTypeSub.QuoteHeader,
                                      (int)TordeMex.LineItemTypeSub.QuoteFooter,
                                      (int)TordeMex.LineItemTypeSub.Comment, 
                                      (int)TordeMex.LineItemTypeSub.Error };

            IEnumerable<ILineItem> lineItems = existingItems.Where(li => !excludedLineTypes.Contains(li.LineItemSubType));

            decimal taxRate = Repositories.CompanyRepository.GetCompany().TaxRate;

            foreach(var item in lineItems)
            {
                decimal itemSubTotal = item.UnitSell.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                decimal discountedAmt = itemSubTotal * (item.Discount.GetValueOrDefault() / 100m);
                decimal totalItemAfterDisc = itemSubTotal - discountedAmt;

                switch (item.TaxType)
                {
                    case (int)TordeMex.TaxTypes.Inclusive:
                        decimal incItemSubT = totalItemAfterDisc / (1 + taxRate / 100m);
                        decimal incItemTaxAmt = totalItemAfterDisc - incItemSubT;

                        subTotal += incItemSubT;
                        taxTotal += incItemTaxAmt;       
                        break;
                    case (int)TordeMex.TaxTypes.Exempt:
                        subTotal += totalItemAfterDisc;
                        break;
                    default:
                        subTotal += totalItemAfterDisc;
                        taxTotal += totalItemAfterDisc * (taxRate / 100m);
                        break;
                }
            }

            invTemplate.Subtotal = subTotal;
            invTemplate.TaxTotal = taxTotal;

            if (uow != null)
            {
                uow.RegisterChanged(invTemplate, Repositories.InvoiceTemplate);
            }
        }

        /// <summary>
        /// Purchase order totals are priced from UnitCost instead of UnitSell; discount, exclusions
        /// and tax branches are otherwise the same. Example: UnitCost 20, Quantity 5, no discount,
        /// any TaxType other than Inclusive or Exempt, at a 15% rate gives Subtotal 100 and
        /// TaxTotal 15.
        /// </summary>
        private void CalculatePurchaseOrderHeader(IPurchaseOrder purchaseOrder, IEnumerable<ILineItem> existingItems, IUnitOfWork uow)
        {
            decimal subTotal = decimal.Zero;
            decimal taxTotal = decimal.Zero;

            int[] excludedLineTypes = { (int)TordeMex.LineItemTypeSub.QuoteHeader,
                                      (int)TordeMex.LineItemTypeSub.QuoteFooter,
                                      (int)TordeMex.LineItemTypeSub.Comment, 
                                      (int)TordeMex.LineItemTypeSub.Error };

            IEnumerable<ILineItem> lineItems = existingItems.Where(li => !excludedLineTypes.Contains(li.LineItemSubType));

            decimal taxRate = Repositories.CompanyRepository.GetCompany().TaxRate;

            foreach(var item in lineItems)
            {
                decimal itemSubTotal = item.UnitCost.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                decimal discountedAmt = itemSubTotal * (item.Discount.GetValueOrDefault() / 100m);
                decimal totalItemAfterDisc = itemSubTotal - discountedAmt;

                switch (item.TaxType)
                {
                    case (int)TordeMex.TaxTypes.Inclusive:
                        decimal incItemSubT = totalItemAfterDisc / (1 + taxRate / 100m);
                        decimal incItemTaxAmt = totalItemAfterDisc - incItemSubT;

                        subTotal += incItemSubT;
                        taxTotal += incItemTaxAmt;       
                        break;
                    case (int)TordeMex.TaxTypes.Exempt:
                        subTotal += totalItemAfterDisc;
                        break;
                    default:
                        subTotal += totalItemAfterDisc;
                        taxTotal += totalItemAfterDisc * (taxRate / 100m);
                        break;
                }
            }

            purchaseOrder.Subtotal = subTotal;
            purchaseOrder.TaxTotal = taxTotal;
            if (uow != null)
            {
                uow.RegisterChanged(purchaseOrder, Repositories.PurchaseOrderRepository);
            }
        }

        /// <summary>
        /// Supplier invoice totals, priced from UnitCost like purchase orders; a supplier credit
        /// note whose lines carry negated quantities ends up with negative totals.
        /// </summary>
        public void CalculateSupplierInvoiceHeader(ISupplierInvoice supplierInvoice, IEnumerable<ILineItem> existingItems, IUnitOfWork uow)
        {
            decimal subTotal = decimal.Zero;
            decimal taxTotal = decimal.Zero;

            int[] excludedLineTypes = { (int)TordeMex.LineItemTypeSub.QuoteHeader,
                                      (int)TordeMex.LineItemTypeSub.QuoteFooter,
                                      (int)TordeMex.LineItemTypeSub.Comment, 
                                      (int)TordeMex.LineItemTypeSub.Error };

            IEnumerable<ILineItem> lineItems = existingItems.Where(li => !excludedLineTypes.Contains(li.LineItemSubType));

            decimal taxRate = Repositories.CompanyRepository.GetCompany().TaxRate;

            foreach(var item in lineItems)
            {
                decimal itemSubTotal = item.UnitCost.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                decimal discountedAmt = itemSubTotal * (item.Discount.GetValueOrDefault() / 100m);
                decimal totalItemAfterDisc = itemSubTotal - discountedAmt;

                switch (item.TaxType)
                {
                    case (int)TordeMex.TaxTypes.Inclusive:
                        decimal incItemSubT = totalItemAfterDisc / (1 + taxRate / 100m);
                        decimal incItemTaxAmt = totalItemAfterDisc - incItemSubT;

                        subTotal += incItemSubT;
                        taxTotal += incItemTaxAmt;       
                        break;
                    case (int)TordeMex.TaxTypes.Exempt:
                        subTotal += totalItemAfterDisc;
                        break;
                    default:
                        subTotal += totalItemAfterDisc;
                        taxTotal += totalItemAfterDisc * (taxRate / 100m);
                        break;
                }
            }

            supplierInvoice.Subtotal = subTotal;
            supplierInvoice.TaxTotal = taxTotal;
            if (uow != null)
            {
                uow.RegisterChanged(supplierInvoice, Repositories.SupplierInvoiceRepository);
            }
        }

        /// <summary>
        /// The header lookups return null when no record matches; the Calculate* methods write to
        /// the returned object, so the header for actionId must exist.
        /// </summary>
        private IQuote GetQuote(Guid quoteId)
        {
            return Repositories.QuoteRepository.Find().FirstOrDefault(q => q.Id.Equals(quoteId));
        }

        private IQuoteTemplate GetQuoteTemplate(Guid actionId)
        {
            return Repositories.QuoteTemplate.Find().FirstOrDefault(q => q.Id.Equals(actionId));
        }

        private IWorkOrder GetWorOrder(Guid workOrderId)
        {
            return Repositories.WorkOrderRepository.Find().FirstOrDefault(w => w.Id.Equals(workOrderId));
        }

        private IWorkOrderTemplate GetWorOrderTemplate(Guid workOrderTemplateId)
        {
            return Repositories.WorkOrderTemplate.Find().FirstOrDefault(w => w.Id.Equals(workOrderTemplateId));
        }

        private IInvoice GetInvoice(Guid invoiceId)
        {
            return Repositories.InvoiceRepository.Find().FirstOrDefault(i => i.Id.Equals(invoiceId));
        }

        private IInvoiceTemplate GetInvoiceTemplate(Guid invoiceId)
        {
            return Repositories.InvoiceTemplate.Find().FirstOrDefault(i => i.Id.Equals(invoiceId));
        }

        private IPurchaseOrder GetPurchaseOrder(Guid purchaseOrderId)
        {
            return Repositories.PurchaseOrderRepository.Find().FirstOrDefault(po => po.Id.Equals(purchaseOrderId));
        }

        /// <summary>
        /// Unlike the other lookups, this returns a new domain SupplierInvoice filled from the
        /// stored one through Helper.Convert, or null when none matches; ProcessCalculation then
        /// registers this object.
        /// </summary>
        private ISupplierInvoice GetSupplierInvoice(Guid supplierInvoiceId)
        {
            var si = Repositories.SupplierInvoiceRepository.Find().FirstOrDefault(x => x.Id.Equals(supplierInvoiceId));

            ISupplierInvoice lineItem = null;
            if (si != null)
            {
                lineItem = new Domain.DomainObjects.SupplierInvoice();
                Service.Common.Helper.Convert(si, lineItem);
            }

            return lineItem;
        }
        
        /// <summary>
        /// All lines of one document, materialised into a List so callers can RemoveAll and
        /// AddRange on it.
        /// </summary>
        private List<ILineItem> GetLineItems(Guid actionId)
        {
            return Repositories.LineItemRepository.Find().Where(l => l.ActionId.Equals(actionId)).ToList();
        }

        /// <summary>
        /// Returns null when no line has that Id.
        /// </summary>
        private ILineItem GetLineItem(Guid lineItemId)
        {
            return Repositories.LineItemRepository.Find().FirstOrDefault(l => l.Id.Equals(lineItemId));
        }

        #region On object operation
        /// <summary>
        /// Restores stock when an invoice is credited. Each stored line of the original invoice
        /// that references an existing product raises QoH by its quantity and is audited under the
        /// credit note's number and Id. Lines without a product, or whose product is missing, are
        /// skipped.
        /// </summary>
        private void OnInvoiceCredit(Guid currentInvoiceId, IInvoice creditInvoice, UnitOfWork uow)
        {
            var lineRepo = Repositories.LineItemRepository;
            var prodInvRepo = Repositories.ProductInventoryRepository;

            var lineItems = lineRepo.Find().Where(li => li.ActionId.Equals(currentInvoiceId));

            var audit = ObjectFactory.Resolve<AuditLogBusiness>();

            lineItems.ToList().ForEach(li =>
            {
                // GetValueOrDefault turns a missing ProductId into Guid.Empty, so this one test
                // skips both null and empty product links.
                if(!li.ProductId.GetValueOrDefault().Equals(Guid.Empty))
                {
                    var prod = prodInvRepo.Find().FirstOrDefault(p => p.Id.Equals(li.ProductId));
                    
                    if(prod != null)
                    {
                        prod.QoH += li.Quantity.GetValueOrDefault();
                        uow.RegisterChanged(prod, prodInvRepo);

                        audit.AuditLog(
                            Service.Common.DTO.AuditLog.CreateNewAuditLog(string.Format("Sales cancelled qty: {0} {1}. CN# {2}", li.Quantity.GetValueOrDefault(), li.Unit, creditInvoice.InvoiceNumber),
                            (int)TordeMex.AuditLog.Inventory, prod.Id, (int)TordeMex.DocTypes.Invoice, creditInvoice.Id), uow);
                    }
                }
            });
        }

        /// <summary>
        /// Supplier counterpart: returning goods on a supplier credit note lowers QoH by each
        /// original line's quantity, audited under the supplier credit note number.
        /// </summary>
        private void OnSupplierInvoiceCredit(Guid currentInvoiceId, ISupplierInvoice creditInvoice, UnitOfWork uow)
        {
            var lineRepo = Repositories.LineItemRepository;
            var prodInvRepo = Repositories.ProductInventoryRepository;

            var lineItems = lineRepo.Find().Where(li => li.ActionId.Equals(currentInvoiceId));

            var audit = ObjectFactory.Resolve<AuditLogBusiness>();

            lineItems.ToList().ForEach(li =>
            {
                if(!li.ProductId.GetValueOrDefault().Equals(Guid.Empty))
                {
                    var prod = prodInvRepo.Find().FirstOrDefault(p => p.Id.Equals(li.ProductId));
                    
                    if(prod != null)
                    {
                        prod.QoH -= li.Quantity.GetValueOrDefault();
                        uow.RegisterChanged(prod, prodInvRepo);

                        audit.AuditLog(
                            Service.Common.DTO.AuditLog.CreateNewAuditLog(string.Format("Item returned qty: {0} {1}. CN# {2}", li.Quantity.GetValueOrDefault(), li.Unit, creditInvoice.SupplierInvoiceNumber),
                            (int)TordeMex.AuditLog.Inventory, prod.Id, (int)TordeMex.DocTypes.SupplierInvoice, creditInvoice.Id), uow);
                    }
                }
            });
        }

        /// <summary>
        /// Voiding an invoice returns each invoiced product quantity to stock, audited with the
        /// voided invoice's number; the invoice is read for that audit text, so it must exist
        /// whenever a line has a product.
        /// </summary>
        private void OnInvoiceVoid(Guid actionId, UnitOfWork uow)
        {
            var lineRepo = Repositories.LineItemRepository;
            var prodInvRepo = Repositories.ProductInventoryRepository;

            var lineItems = lineRepo.Find().Where(li => li.ActionId.Equals(actionId));

            var audit = ObjectFactory.Resolve<AuditLogBusiness>();

            var invoice = Repositories.InvoiceRepository.Find().FirstOrDefault(i => i.Id.Equals(actionId));

            lineItems.ToList().ForEach(li =>
            {
                if (!li.ProductId.GetValueOrDefault().Equals(Guid.Empty))
                {
                    var prod = prodInvRepo.Find().FirstOrDefault(p => p.Id.Equals(li.ProductId));

                    if(prod != null)
                    {
                        prod.QoH += li.Quantity.GetValueOrDefault();
                        uow.RegisterChanged(prod, prodInvRepo);

                        audit.AuditLog(
                            Service.Common.DTO.AuditLog.CreateNewAuditLog(string.Format("Sales cancelled qty: {0} {1}. INV# {2}", li.Quantity.GetValueOrDefault(), li.Unit, invoice.InvoiceNumber),
                            (int)TordeMex.AuditLog.Inventory, prod.Id, (int)TordeMex.DocTypes.Invoice, invoice.Id), uow);                            
                    }
                }
            });
        }

        /// <summary>
        /// Voiding a purchase order takes each product line's full quantity off QtyOnOrder; no
        /// audit entry is written.
        /// </summary>
        private void OnPurchaseOrderVoid(Guid actionId, UnitOfWork uow)
        {
            var lineRepo = Repositories.LineItemRepository;
            var prodInvRepo = Repositories.ProductInventoryRepository;

            var lineItems = lineRepo.Find().Where(li => li.ActionId.Equals(actionId));

            lineItems.ToList().ForEach(li =>
            {
                if (!li.ProductId.GetValueOrDefault().Equals(Guid.Empty))
                {
                    var prod = prodInvRepo.Find().FirstOrDefault(p => p.Id.Equals(li.ProductId));
                    if (prod != null)
                    {
                        prod.QtyOnOrder -= li.Quantity.GetValueOrDefault();

                        uow.RegisterChanged(prod, prodInvRepo);
                    }
                }
            });
        } 
        #endregion
        #region Sequence manager
        /// <summary>
        /// Routes a sequence command to its mover; AboveParent and MoveUp share MoveUp, and any
        /// other command changes nothing. The return value is every ILineItem registered as updated
        /// in the unit of work, which can include lines changed earlier in the same unit of work,
        /// not only those moved now.
        /// </summary>
        private ILineItem[] ChangeSequence(IList<ILineItem> lineItemsToMove, IList<ILineItem> existingLineItems, TordeMex.SequenceCommand command, Guid? adjuscentRecordId, IUnitOfWork uow)
        {
            switch (command)
            {
                case TordeMex.SequenceCommand.AboveParent:
                case TordeMex.SequenceCommand.MoveUp:
                    MoveUp(lineItemsToMove, existingLineItems, adjuscentRecordId, uow);
                    break;
                case TordeMex.SequenceCommand.MoveDown:
                    MoveDown(lineItemsToMove, existingLineItems, adjuscentRecordId, uow);
                    break;
                case TordeMex.SequenceCommand.MoveTop:
                    MoveTop(lineItemsToMove, existingLineItems, uow);
                    break;
                case TordeMex.SequenceCommand.MoveBottom:
                    MoveBottom(lineItemsToMove, existingLineItems, uow);
                    break;
            }

            return uow.GetItems(TransactionType.Update).Where(li => typeof(ILineItem).IsAssignableFrom(li.GetType())).Cast<ILineItem>().ToArray();
        }

        /// <summary>
        /// Gives the moved lines sequences 1, 2, … in the order passed in, then renumbers all other
        /// lines after them in their current order. Example: A1 B2 C3 D4 with C moved gives C1 A2
        /// B3 D4, and any gaps in the old numbering are closed.
        /// </summary>
        private void MoveTop(IList<ILineItem> lineItemsToMove, IList<ILineItem> existingLineItems, IUnitOfWork uow)
        {
            var itemToMoveIds = lineItemsToMove.Select(l => l.Id).ToArray();

            var allLines = existingLineItems.Where(li => !itemToMoveIds.Contains(li.Id)).OrderBy(l => l.Sequence);

            int seq = 1;

            foreach (var lineItem in lineItemsToMove)
            {
                lineItem.Sequence = seq;
                uow.RegisterChanged(lineItem, Repositories.LineItemRepository);

                seq++;
            }

            if (allLines.Any())
            {
                foreach (var line in allLines)
                {
                    line.Sequence = seq;
                    uow.RegisterChanged(line, Repositories.LineItemRepository);

                    seq++;
                }
            }
        }

        private void MoveBottom(IList<ILineItem> lineItemsToMove, IList<ILineItem> existingLineItems, IUnitOfWork uow)
        {         
            var existing = existingLineItems.OrderBy(l => l.Sequence);

            var itemToMove = lineItemsToMove.First();

            var lastEx = existing.LastOrDefault();

            var sequence = 0;

            if (lastEx == null)
            {
                sequence = 1;
            }
            else
            {
                // New positions start one past the last Sequence rather than at count + 1, so gaps
                // in the existing numbering are kept.
                sequence = lastEx.Sequence + 1;
            }

            foreach (var lineItem in lineItemsToMove)
            {
                lineItem.Sequence = sequence;
                sequence++;
                
                uow.RegisterChanged(lineItem, Repositories.LineItemRepository);
            }
        }

        /// <summary>
        /// Moves each line one place down by swapping Sequence with the next line in order.
        /// existing is a deferred query, so it is re-sorted on each iteration and sees earlier
        /// swaps, and lines are taken from the bottom up so a block stays together. Example: A1 B2
        /// C3 D4 moving B and C: C swaps with D (C4 D3), then B swaps with D (B3 D2), giving A1 D2
        /// B3 C4. A line already last has no next neighbour and stays put.
        /// </summary>
        private static void MoveDown(IList<ILineItem> lineItemsToMove, IList<ILineItem> existingLineItems, Guid? adjuscentRecordId, IUnitOfWork uow)
        {
            var existing = existingLineItems.OrderBy(l => l.Sequence);

            foreach (var item in lineItemsToMove.OrderByDescending(l => l.Sequence))
            {
                var seq = item.Sequence;
                // The neighbour is found with Equals on the line objects, so a moved line is only
                // located if it is equal, by the type's Equals, to an entry in existingLineItems.
                var nextNeighbour = existing.SkipWhile(x => !x.Equals(item)).Skip(1).FirstOrDefault();

                if (nextNeighbour != null)
                {
                    item.Sequence = nextNeighbour.Sequence;
                    uow.RegisterChanged(item, Repositories.LineItemRepository);

                    nextNeighbour.Sequence = seq;
                    uow.RegisterChanged(nextNeighbour, Repositories.LineItemRepository);
                }
            }
        }

        /// <summary>
        /// When the adjacent record is found in existingLineItems, the moved lines are inserted at
        /// its position. They take its Sequence and the numbers after it, the adjacent record
        /// follows them, and each line with a higher Sequence is shifted after it, while lines
        /// below keep their numbers. Example: A1 B2 C3 and a new line X whose Sequence is not above
        /// B's, inserted at B, gives X2 B3 C4. Without an adjacent record, each line instead swaps
        /// Sequence with its previous neighbour.
        /// </summary>
        private void MoveUp(IList<ILineItem> lineItemsToMove, IList<ILineItem> existingLineItems, Guid? adjuscentRecordId, IUnitOfWork uow)
        {
            var existing = existingLineItems.OrderBy(l => l.Sequence);

            ILineItem adjuscentRecord = null;

            var repo = Repositories.LineItemRepository;

            if (adjuscentRecordId != null)
            {
                adjuscentRecord = existingLineItems.FirstOrDefault(x => x.Id.Equals(adjuscentRecordId.Value));
            }

            if (adjuscentRecord != null)
            {
                // Captured with ToList before any renumbering, so the shift follows the order as
                // it was when the insert began.
                var adjuscentTripleSequenceList = existing.Where(i => i.Sequence > adjuscentRecord.Sequence).ToList();
                var sequence = adjuscentRecord.Sequence;

                foreach (var item in lineItemsToMove)
                {
                    item.Sequence = sequence;
                    uow.RegisterChanged(item, repo);
                    sequence++;
                }

                // The adjacent record moves to just after the last inserted line.
                adjuscentRecord.Sequence = sequence;
                uow.RegisterChanged(adjuscentRecord, repo);
                sequence++;

                foreach (var item in adjuscentTripleSequenceList)
                {
                    item.Sequence = sequence;
                    uow.RegisterChanged(item, repo);

                    sequence++;
                }
            }
            else
            {
                foreach (var item in lineItemsToMove)
                {
                    var seq = item.Sequence;
                    // existing is re-evaluated here, so swaps made for earlier lines in the loop
                    // are seen; lines are processed in the order given, and a line already first
                    // has no previous neighbour and is left unchanged.
                    var previousNeighbour = existing.TakeWhile(x => !x.Equals(item)).LastOrDefault();

                    if (previousNeighbour != null)
                    {
                        item.Sequence = previousNeighbour.Sequence;
                        uow.RegisterChanged(item, repo);
                        
                        previousNeighbour.Sequence = seq;
                        uow.RegisterChanged(previousNeighbour, repo);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the line after the given one in the ordered sequence, matched by Id, or null
        /// when it is last or absent.
        /// </summary>
        private ILineItem GetNextItem(IOrderedEnumerable<ILineItem> lineItems, ILineItem lineItem)
        {
            return lineItems.SkipWhile(x => x.Id != lineItem.Id).Skip(1).FirstOrDefault();
        }

        /// <summary>
        /// Returns the line before the given one, matched by Id, or null when it is first; if it is
        /// absent, TakeWhile takes everything and the last line overall is returned.
        /// </summary>
        private ILineItem GetPreviousItem(IOrderedEnumerable<ILineItem> lineItems, ILineItem lineItem)
        {
            return lineItems.TakeWhile(x => x.Id != lineItem.Id).LastOrDefault();
        }
    }
}
