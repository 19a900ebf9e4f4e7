/*
 * Exercises the purchasing side of the client: suppliers, purchase orders and their lines,
 * receiving, supplier invoices (bills), supplier payments and the supplier statement. Setup
 * helpers create suppliers, orders, bills and lines straight through the account-payable and
 * line-item services, so each test drives only the screen it is about. Open waits for a new
 * visible MDI child of the wanted type, and Dialogs scopes answer the modal screens and questions
 * each action raises, either with a fixed result or with a handler such as ReceiveInFull. Outcomes
 * are checked by querying the services, with a few checks on screen state such as button
 * enablement or grid rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.SupplierInvoice.Forms;
using Qualetec.Windows.View.Supplier;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>Suppliers, purchase orders, receiving, supplier invoices, supplier payments and statements.</summary>
    [SettleScreens]
    public class PurchasingTests
    {
        static T Open<T>(Action open) where T : Form
        {
            // Only visible forms count, both in this snapshot and in the wait, so hidden screens
            // left over from earlier actions are never returned.
            var before = TestClient.MainWindow.MdiChildren.Where(f => f.Visible).ToList();
            open();
            T form = null;
            // The predicate stores the match in form as it succeeds, so no second lookup is
            // needed; with several new visible forms of type T the first one wins.
            Dialogs.WaitFor(() => (form = TestClient.MainWindow.MdiChildren.Except(before).OfType<T>().FirstOrDefault(f => f.Visible)) != null, 120);
            return form;
        }

        /// <summary>
        /// Fills the supplier add screen through its view and commits; the form is returned so
        /// callers can check whether it stayed open after a refused save.
        /// </summary>
        static QualetecFormMode AddSupplierThroughScreen(string name, string email)
        {
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<ISupplierManager>().Execute(new AddCommand()));
            var view = (ISupplierView)form;
            // The supplier code is the first four characters of the name, e.g. "Brake World" gives
            // "Brak"; names shorter than four characters would throw.
            view.Supplier.SupplierCode = name.Substring(0, 4);
            view.Supplier.CompanyName = name;
            view.Supplier.Email = email;
            form.CommitButton.PerformClick();
            return form;
        }

        /// <summary>
        /// Adds two lines to the document actionId, with quantities 4 and 1 at a unit cost of 10,
        /// so the pair costs 50 before tax.
        /// </summary>
        static LineItem[] AddLines(Guid actionId, TordeMex.LineItemType type, Guid? productId)
        {
            var lines = new[] { 4m, 1m }.Select(quantity =>
            {
                var line = LineItem.CreateNew();
                line.ActionId = actionId; line.LineItemType = (int)type;
                // Only the quantity-4 line carries the product, and only when productId is given;
                // the quantity-1 line is always a custom line with no product.
                line.LineItemSubType = (int)(quantity == 4 && productId.HasValue ? TordeMex.LineItemSubType.Product : TordeMex.LineItemSubType.Custom);
                line.ProductId = quantity == 4 ? productId : null;
                line.ProductDescription = "Part " + quantity; line.Quantity = quantity; line.UnitCost = 10m;
                // Both lines are taxable, so a bill's total is its subtotal plus its tax total.
                line.TaxType = (int)TordeMex.TaxType.Taxable;
                return line;
            }).ToArray();
            Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = lines }).Success);
            return lines;
        }

        /// <summary>
        /// Creates an invoice dated and due today for the supplier, adds two custom lines (subtotal
        /// 50), and returns it re-read from the server so its totals are the server's.
        /// </summary>
        static SupplierInvoice NewBill(Supplier supplier, string number)
        {
            var bill = SupplierInvoice.CreateNew(TordeMex.InvoiceType.Invoice);
            bill.SupplierId = supplier.Id; bill.SupplierInvoiceNumber = number; bill.SupplierInvoiceDate = bill.SupplierInvoiceDueDate = DateTime.Today;
            Assert.True(Agent.AccountPayableService.AddSupplierInvoice(new AddSupplierInvoiceRequest { SupplierInvoice = bill }).Success);
            AddLines(bill.Id, TordeMex.LineItemType.SupplierInvoice, null);
            return Bill(bill.Id);
        }

        static SupplierInvoice Bill(Guid id)
        {
            return Agent.AccountPayableService.FindSupplierInvoice(new FindSupplierInvoiceRequest { SupplierInvoiceId = id }).SupplierInvoices.Single();
        }

        internal static Supplier NewSupplier(string name)
        {
            var supplier = Supplier.CreateNew();
            supplier.SupplierCode = name.Substring(0, 4); supplier.CompanyName = name; supplier.IsActive = true;
            Assert.True(Agent.AccountPayableService.AddSupplier(new AddSupplierRequest { Suppliers = new[] { supplier } }).Success);
            return supplier;
        }

        /// <summary>
        /// Order and promised dates are both today; the status is set directly, so an order can be
        /// created already received or billed.
        /// </summary>
        internal static PurchaseOrder NewOrder(Guid supplierId, string number, TordeMex.PurchaseOrderStatus status)
        {
            var order = PurchaseOrder.CreateNew();
            order.SupplierId = supplierId; order.OrderNumber = number; order.OrderDate = order.PromisedDate = DateTime.Today; order.StatusId = (int)status;
            Assert.True(Agent.AccountPayableService.AddPurchaseOrder(new AddPurchaseOrderRequest { PurchaseOrder = order }).Success);
            return order;
        }

        // Answers the receive screen, opened modally: every line received in full, then Save; other dialogs with OK.
        static void ReceiveInFull(Form f)
        {
            // Any form other than the receive screen is closed with OK.
            var receive = f as Qualetec.Windows.Presentation.PurchaseOrder.Forms.ReceiveItemForm;
            if (receive == null) { Dialogs.Close(f, DialogResult.OK); return; }
            // Each line's received quantity is set to its full ordered Quantity before Save.
            foreach (DataGridViewRow row in ((Qualetec.Windows.Controls.Grid.QualetecGrid)receive.ReceiveItem.LineItemsControl).GridResult.Rows)
                row.Cells["QtyReceived"].Value = ((LineItem)row.DataBoundItem).Quantity;
            receive.CommitButton.PerformClick();
        }

        [Fact]
        public void Supplier_AddedThroughItsScreen_IsHeldByTheServer_AndFound()
        {
            TestClient.Show();
            // Saved, the add screen closes and the supplier opens for editing (its warnings answered).
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.OK)))
            {
                AddSupplierThroughScreen("Brake World", "sales@brake.co.nz");
                // The add screen's save is followed until the server lists the supplier by name.
                Dialogs.WaitFor(() => Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest { SupplierName = "Brake World" }).Suppliers.Any(), 120);
                var saved = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest { SupplierName = "Brake World" }).Suppliers.Single();
                var supplier = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest { SupplierId = saved.Id }).Suppliers.Single();
                // The code is the name's first four characters, the e-mail is stored as typed, and
                // the supplier is active.
                Assert.Equal(new object[] { "Brak", "sales@brake.co.nz", true }, new object[] { supplier.SupplierCode, supplier.Email, supplier.IsActive });

                var find = Open<QualetecSearchForm>(() => TestClient.Click(TestClient.RibbonButton("Suppliers")));
                Dialogs.WaitFor(() => find.Text.Contains("("), 120);   // the screen's own first search is done
                var found = (IFindSupplierView)find;
                found.SearchSupplier.SupplierName = "Brake World";
                // The search is run after the screen's own first search is done, so its results
                // are not overwritten by that one.
                Dialogs.Button(find, "&Search").PerformClick();
                var rows = ((Qualetec.Windows.Controls.Grid.QualetecGrid)found.SupplierGrid).GridResult.Rows;
                // Waits for exactly one row and a selected supplier, which the grid sets once it
                // is filled.
                Dialogs.WaitFor(() => rows.Count == 1 && found.SupplierGrid.SelectedSupplier != null, 120);
                Assert.Equal(saved.Id, found.SupplierGrid.SelectedSupplier.Id);
                Dialogs.RunFor(1);   // the load's last calls to the screen are done before it closes
                find.Close();
            }
        }

        [Fact]
        public void Supplier_WithAMalformedEmail_IsRefusedWithAWarning()
        {
            TestClient.Show();
            using (var dialogs = new Dialogs(f => Dialogs.Close(f, DialogResult.OK)))
            {
                // "sales@clutch" has no dot after the @, which the save is expected to refuse.
                var form = AddSupplierThroughScreen("Clutch Hub", "sales@clutch");
                Dialogs.WaitFor(() => dialogs.Seen.Any(), 120);
                // The first message seen must be the refusal, and the add screen must stay open.
                Assert.Contains("Unable to add supplier", dialogs.Seen.First());
                Assert.True(form.Visible);
                form.Close();
            }
            // Checked after the scope ends: nothing named "Clutch Hub" was stored.
            Assert.Empty(Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest { SupplierName = "Clutch Hub" }).Suppliers);
        }

        [Fact]
        public void PurchaseOrder_AddedThroughItsScreen_IsHeldByTheServer()
        {
            TestClient.Show();
            var supplier = NewSupplier("Parts Depot");
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.OK)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new AddCommand()));
                var order = ((Qualetec.Windows.View.PurchaseOrder.IPurchaseOrderView)form).PurchaseOrder;
                order.SupplierId = supplier.Id;
                order.OrderNumber = "PO-1001";
                order.ShipTo = "Workshop";
                form.CommitButton.PerformClick();
                // Re-queried on each call, so the wait and the assertion both see the server's
                // current state.
                Func<PurchaseOrderSummary[]> held = () => Agent.AccountPayableService.FindPurchaseOrderSummary(new FindPurchaseOrderSummaryRequest { SupplierId = supplier.Id }).PurchaseOrders;
                Dialogs.WaitFor(() => held().Any(), 120);
                Assert.Equal("PO-1001", held().Single().OrderNumber);
            }
        }

        [Fact]
        public void NewPurchaseOrder_ShowsThePaymentTermOfTheSupplierItShows()
        {
            TestClient.Show();
            NewSupplier("Term Traders");
            var term = PaymentTerm.CreateNew();
            term.PaymentTermName = "Net 9"; term.DaysDue = 9;
            Assert.True(Agent.AccountReceivableService.AddPaymentTerm(new AddPaymentTermRequest { PaymentTerm = term }).Success);
            // The payment term is given to whichever supplier the summary lists first, and the new
            // order is expected to show that supplier.
            var first = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest()).Suppliers.First();
            var supplier = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest { SupplierId = first.Id }).Suppliers.Single();
            supplier.PaymentTermId = term.Id;
            Assert.True(Agent.AccountPayableService.UpdateSupplier(new UpdateSupplierRequest { Suppliers = new[] { supplier } }).Success);
            // Questions raised while the new order opens are answered No.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.No)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new AddCommand()));
                var order = ((Qualetec.Windows.View.PurchaseOrder.IPurchaseOrderView)form).PurchaseOrder;
                Assert.Equal(supplier.Id, order.SupplierId);
                // A new order takes the payment term of the supplier it shows.
                Assert.Equal(term.Id, order.PaymentTermId);
                form.Close();
            }
        }

        [Fact]
        public void SupplierInvoice_AddedThroughItsScreen_IsHeldByTheServer()
        {
            TestClient.Show();
            var supplier = NewSupplier("Tyre Supply");
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.OK)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new AddCommand()));
                var bill = ((Qualetec.Windows.View.SupplierInvoice.ISupplierInvoiceView)form).SupplierInvoice;
                bill.SupplierId = supplier.Id;
                bill.SupplierInvoiceNumber = "INV-77";
                form.CommitButton.PerformClick();
                Func<SupplierInvoiceSummary[]> held = () => Agent.AccountPayableService.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest { SupplierId = supplier.Id }).SupplierInvoices;
                Dialogs.WaitFor(() => held().Any(), 120);
                Assert.Equal("INV-77", held().Single().SupplierInvoiceNumber);
                // A bill saved from its screen starts in the Open status.
                Assert.Equal((int)TordeMex.SupplierInvoiceStatus.Open, held().Single().StatusId);
                // A credit note for an unknown invoice id is refused with a message rather than
                // failing outright.
                var refused = Agent.AccountPayableService.CreateCreditNote(new CreateCreditNoteRequest { InvoiceId = Guid.NewGuid() });
                Assert.Equal(new object[] { false, "Supplier invoice not found" }, new object[] { refused.Success, refused.Message });
                // Saved, the bill reopens for editing and loads its lines in the background: let it settle.
                Dialogs.RunFor(5);
            }
        }

        [Fact]
        public void PurchaseOrder_Billed_BecomesASupplierInvoiceOfItsLines()
        {
            TestClient.Show();
            var supplier = NewSupplier("Hose Mart");
            // The order is created already Received, so it can be billed at once.
            var order = NewOrder(supplier.Id, "PO-3001", TordeMex.PurchaseOrderStatus.Received);
            AddLines(order.Id, TordeMex.LineItemType.PurchaseOrder, null);
            Func<SupplierInvoiceSummary[]> bills = () => Agent.AccountPayableService.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest { SupplierId = supplier.Id }).SupplierInvoices;
            // Yes answers the question the Bill action raises.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new EditCommand(new PurchaseOrderCommandInfo { UniqueId = order.Id })));
                var bill = Open<QualetecFormMode>(() => Dialogs.Button(form, "&Bill").PerformClick());
                Dialogs.WaitFor(() => bills().Any(), 120);
                Assert.True(Dialogs.Button(bill, "&Pay").Enabled);   // the new bill is open to pay
                bill.Close();
                form.Close();
            }
            // The bill holds the order's two lines: 4 × 10 + 1 × 10 = 50.
            Assert.Equal(50m, Bill(bills().Single().Id).Subtotal);
        }

        [Fact]
        public void PurchaseOrder_LineGrid_ShowsTheLinesCost()
        {
            TestClient.Show();
            var order = NewOrder(NewSupplier("Cost Corner").Id, "PO-3002", TordeMex.PurchaseOrderStatus.Open);
            AddLines(order.Id, TordeMex.LineItemType.PurchaseOrder, null);
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new EditCommand(new PurchaseOrderCommandInfo { UniqueId = order.Id })));
            // The line grid is reached through the order view's line items control.
            var rows = ((Qualetec.Windows.Controls.Grid.QualetecGrid)((Qualetec.Windows.View.PurchaseOrder.IPurchaseOrderView)form).PurchaseOrder.LineItemsControl).GridResult.Rows;
            Dialogs.WaitFor(() => rows.Count == 2);
            // At least one visible cell of the first line shows the unit cost of 10 as "10.00".
            Assert.Contains("10.00", rows[0].Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => c.FormattedValue));
            form.Close();
        }

        // The purchase order list searched by order number, once it shows the rows awaited.
        static QualetecSearchForm OpenOrderList(string number, int rows, out Qualetec.Windows.Presentation.PurchaseOrder.Controls.OrderGrid grid)
        {
            var form = Open<QualetecSearchForm>(() => ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new SearchCommand()));
            var view = (Qualetec.Windows.View.PurchaseOrder.IFindPurchaseOrderView)form;
            view.FindPuchaseOrderControl.OrderNumber = number;
            Dialogs.Button(form, "&Search").PerformClick();
            var shown = grid = (Qualetec.Windows.Presentation.PurchaseOrder.Controls.OrderGrid)view.OrderGrid;
            Dialogs.WaitFor(() => shown.GridResult.Rows.Count == rows, 120);
            return form;
        }

        [Fact]
        public void PurchaseOrderList_OffersBill_OnlyForTheSelectedReceivedOrder()
        {
            TestClient.Show();
            var supplier = NewSupplier("Lamp Land");
            // Each order number is "PO-500" followed by its status's integer value, so both share
            // the prefix searched next and the list is expected to show both.
            var orders = new[] { TordeMex.PurchaseOrderStatus.Received, TordeMex.PurchaseOrderStatus.Billed }.Select(status => NewOrder(supplier.Id, "PO-500" + (int)status, status)).ToArray();
            Qualetec.Windows.Presentation.PurchaseOrder.Controls.OrderGrid grid;
            var form = OpenOrderList("PO-500", 2, out grid);
            // With the billed order current, neither Bill nor Receive items is offered.
            grid.CurrentRow = orders[1].Id;
            Assert.Equal(new[] { false, false }, new[] { Dialogs.Button(form, "&Bill").Enabled, Dialogs.Button(form, "&Receive items").Enabled });
            grid.CurrentRow = orders[0].Id;
            // With the received order current, Bill is offered.
            Assert.True(Dialogs.Button(form, "&Bill").Enabled);
            form.Close();
        }

        [Fact]
        public void SupplierInvoice_PaidFromItsScreen_ListsItselfToPay()
        {
            TestClient.Show();
            var bill = NewBill(NewSupplier("Seat Store"), "SS-3");
            Guid[] listed = null;
            using (new Dialogs(f =>
            {
                // The payment screen opened by Pay records the ids of the bills it lists; any
                // other dialog is answered No.
                var payment = f as Qualetec.Windows.View.SupplierPayment.ISupplierPaymentView;
                if (payment == null) { Dialogs.Close(f, DialogResult.No); return; }
                var grid = ((Qualetec.Windows.Controls.Grid.QualetecGrid)payment.PaymentControl.InvoiceDueGrid).GridResult;
                Dialogs.WaitFor(() => grid.Rows.Count > 0);
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => ((SupplierInvoiceDueSummary)r.DataBoundItem).Id).ToArray();
                f.Close();
            }))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo { UniqueId = bill.Id })));
                Dialogs.Button(form, "&Pay").PerformClick();
                form.Close();
            }
            // The payment screen lists exactly this one bill.
            Assert.Equal(new[] { bill.Id }, listed);
        }

        [Fact]
        public void SupplierInvoice_PaidInTwoPayments_IsListedOnce()
        {
            TestClient.Show();
            var supplier = NewSupplier("Wiper World");
            var bill = NewBill(supplier, "WW-1");
            // Two part payments of 20 and 30 are applied to the same bill.
            foreach (var amount in new[] { 20m, 30m })
            {
                var payment = Payment.CreateNew();
                payment.EntityId = supplier.Id; payment.Amount = amount; payment.PaymentDate = DateTime.Today; payment.PaymentNumber = "<<Generated>>";
                payment.PaymentStatus = (int)TordeMex.PaymentStatus.Applied; payment.PaymentType = (int)TordeMex.PaymentType.Supplier;
                // The bill is still due after the first 20, since its subtotal alone is 50, so
                // Single finds it on both passes.
                var due = Agent.AccountPayableService.FindSupplierInvoiceDueSummary(new FindSupplierInvoiceDueRequest { SupplierId = supplier.Id }).SupplierInvoicesDue.Single();
                due.Ticked = true; due.AmountApplied = amount;
                Assert.True(Agent.AccountPayableService.PaySupplierInvoice(new PaySupplierInvoiceRequest { Payment = payment, SupplierInvoices = new[] { due } }).Success);
            }
            // The two payments must not make the bill appear twice in the supplier's invoice list.
            Assert.Equal(new[] { bill.Id }, Agent.AccountPayableService.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest { SupplierId = supplier.Id }).SupplierInvoices.Select(i => i.Id));
        }

        [Fact]
        public void PurchaseOrderList_OffersBill_OnceItsOrderIsReceivedFromTheList()
        {
            TestClient.Show();
            var order = NewOrder(NewSupplier("Horn Hall").Id, "PO-6001", TordeMex.PurchaseOrderStatus.Open);
            AddLines(order.Id, TordeMex.LineItemType.PurchaseOrder, null);
            Qualetec.Windows.Presentation.PurchaseOrder.Controls.OrderGrid grid;
            var form = OpenOrderList("PO-6001", 1, out grid);
            // The list's Receive items opens the receive screen modally.
            using (new Dialogs(ReceiveInFull))
                Dialogs.Button(form, "&Receive items").PerformClick();
            // Once received, the same list offers Bill and no longer offers Receive items.
            Dialogs.WaitFor(() => Dialogs.Button(form, "&Bill").Enabled, 60);
            Assert.False(Dialogs.Button(form, "&Receive items").Enabled);
            form.Close();
        }

        [Fact]
        public void SupplierInvoice_Voided_ThroughItsScreen()
        {
            TestClient.Show();
            var bill = NewBill(NewSupplier("Glass Co"), "GC-4");
            // Yes confirms the void when asked.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo { UniqueId = bill.Id })));
                Dialogs.Button(form, "&Void").PerformClick();
                Dialogs.WaitFor(() => Bill(bill.Id).IsVoid, 120);
                form.Close();
            }
        }

        [Fact]
        public void BillList_WithTheVoidedStatus_ListsAVoidedBill_ThatTheUntouchedSearchLeavesOut()
        {
            TestClient.Show();
            var bill = NewBill(NewSupplier("Mat Mart"), "MM-7");
            // The bill is voided through the service before the list is opened.
            Assert.True(Agent.AccountPayableService.VoidSupplierInvoice(new VoidSupplierInvoiceRequest { SupplierInvoiceId = bill.Id }).Success);
            var form = Open<FindSupplierInvoiceForm>(() => ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new SearchCommand()));
            var rows = ((Qualetec.Windows.Controls.Grid.QualetecGrid)form.SupplierInvoiceGrid).GridResult.Rows;
            form.FindSupplierInvoice.InvoiceNumber = "MM-7";
            Dialogs.Button(form, "&Search").PerformClick();
            // With the status filter untouched, the search for "MM-7" must come back empty.
            Dialogs.RunFor(2);
            Assert.Equal(0, rows.Count);
            // The status combo is the one whose items include the pair with the value "Voided".
            var status = Dialogs.All(form).OfType<ComboBox>().Single(b => b.Items.OfType<KeyValuePair<int, string>>().Any(p => p.Value == "Voided"));
            status.SelectedValue = (int)TordeMex.SupplierInvoiceStatus.Voided;
            Dialogs.Button(form, "&Search").PerformClick();
            // Searching again with the Voided status lists the voided bill as the only row.
            Dialogs.WaitFor(() => rows.Count == 1 && ((SupplierInvoiceSummary)rows[0].DataBoundItem).Id == bill.Id);
            form.Close();
        }

        [Fact]
        public void SupplierInvoiceLine_AddScreen_IsTitledByTheDocumentType()
        {
            TestClient.Show();
            var bill = NewBill(NewSupplier("Lamp Land"), "LL-1");
            string title = null;
            // The bill's line grid Add opens the line screen modally.
            using (new Dialogs(f => { title = f.Text; f.Close(); }))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo { UniqueId = bill.Id })));
                ((Qualetec.Windows.Controls.Grid.QualetecGrid)((Qualetec.Windows.View.SupplierInvoice.ISupplierInvoiceView)form).SupplierInvoice.LineItemsControl).Buttons.ButtonAdd.PerformClick();
                form.Close();
            }
            // The title names the document type as "SupplierInvoice".
            Assert.Equal("Add SupplierInvoice Line Item", title);
        }

        [Fact]
        public void SupplierInvoiceLine_EditedOnItsScreen_KeepsTheNewQuantity()
        {
            TestClient.Show();
            var bill = NewBill(NewSupplier("Belt Barn"), "BB-2");
            // The quantity-1 custom line of the bill is edited.
            var line = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = bill.Id }).LineItems.Single(l => l.Quantity == 1);
            // The line screen opens modally; its quantity becomes 3 and it is committed.
            using (new Dialogs(f => { ((Qualetec.Windows.View.LineItem.ILineItemView)f).LineItemControl.Quantity = 3; ((QualetecFormMode)f).CommitButton.PerformClick(); }))
                ApplicationManager.Manager<ILineItemManager>().Execute(new EditCommand(new LineItemCommandInfo { UniqueId = line.Id, LineItemType = TordeMex.LineItemType.SupplierInvoice, LineItemSubType = TordeMex.LineItemSubType.Custom }, FormModal.Modal, SavingType.Text));
            // With the edited line the subtotal is 4 × 10 + 3 × 10 = 70.
            Assert.Equal(70m, Bill(bill.Id).Subtotal);
        }

        [Fact]
        public void PurchaseOrderLine_ProductPickedWithAQuantity_IsSavedWithIt()
        {
            TestClient.Show();
            var supplier = NewSupplier("Spark Hub");
            // The product's description embeds the supplier id, so it is unique and Single can
            // find its row on the line screen.
            var item = new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>", ProductDescription = "Plug " + supplier.Id.ToString("N"), UnitCost = 8m };
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = new[] { item } }).Success);
            var order = NewOrder(supplier.Id, "PO-4001", TordeMex.PurchaseOrderStatus.Open);
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new EditCommand(new PurchaseOrderCommandInfo { UniqueId = order.Id })));
            // The line grid's Add opens the line screen: the product is picked, 10 typed as its quantity, then Save.
            using (new Dialogs(f =>
            {
                var view = (Qualetec.Windows.View.LineItem.IAddLineItemView)f;
                var products = ((Control)view.SelectedGrid).Controls.OfType<DataGridView>().Single();
                Dialogs.WaitFor(() => products.Rows.Count > 0);
                // Setting the current cell to the product's row picks it for the line.
                products.CurrentCell = products.Rows.Cast<DataGridViewRow>().Single(r => ((ProductItem)r.DataBoundItem).Id == item.Id).Cells[0];
                view.LineItemControl.Quantity = 10;
                ((QualetecFormMode)f).Save();
                f.Close();
            }))
                ((Qualetec.Windows.Controls.Grid.QualetecGrid)((Qualetec.Windows.View.PurchaseOrder.IPurchaseOrderView)form).PurchaseOrder.LineItemsControl).Buttons.ButtonAdd.PerformClick();
            form.Close();

            var line = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = order.Id }).LineItems.Single();
            Assert.Equal(new object[] { item.Id, 10m }, new object[] { line.ProductId, line.Quantity });
            // The order's subtotal is 10 × 8 = 80, priced at the product's unit cost of 8.
            Assert.Equal(80m, Agent.AccountPayableService.FindPurchaseOrder(new FindPurchaseOrderRequest { PurchaseOrderId = order.Id }).PurchaseOrders.Single().Subtotal);
        }

        [Fact]
        public void ReceiveItems_AgainstAnOrder_RaiseTheStockOnHand()
        {
            TestClient.Show();
            var supplier = NewSupplier("Filter Co");
            var item = new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>", ProductDescription = "Air filter" };
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = new[] { item } }).Success);
            var order = NewOrder(supplier.Id, "PO-2001", TordeMex.PurchaseOrderStatus.Open);
            // The first line carries the product with a quantity of 4; the second is a custom line
            // of 1.
            var lines = AddLines(order.Id, TordeMex.LineItemType.PurchaseOrder, item.Id);
            // One of the four came earlier; the screen then receives the order in full.
            Assert.True(Agent.AccountPayableService.ReceiveItem(new ReceiveItemRequest { PurchaseOrderId = order.Id, ReceiveItems = new[] { new ReceiveItem { Id = lines[0].Id, Amount = 1m } } }).Success);
            // The order's Receive opens the receive screen modally.
            using (new Dialogs(ReceiveInFull))
                ApplicationManager.Manager<IReceiveItemManager>().Execute(new EditCommand(new ReceiveItemCommandInfo { UniqueId = order.Id }, FormModal.True, SavingType.CustomEvent));

            Assert.Equal((int)TordeMex.PurchaseOrderStatus.Received, Agent.AccountPayableService.FindPurchaseOrder(new FindPurchaseOrderRequest { PurchaseOrderId = order.Id }).PurchaseOrders.Single().StatusId);
            // The product line ends with 4 received and the custom line with 1, and the order
            // becomes Received.
            Assert.Equal(new decimal?[] { 4m, 1m }, Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = order.Id }).LineItems.OrderByDescending(l => l.Quantity).Select(l => l.QtyReceived));
            // The expected stock of 4 counts the earlier 1 within the 4 received, not on top of
            // it.
            Assert.Equal(4m, Agent.ProductService.FindProductSummary(new FindProductSummaryRequest { ProductIds = new[] { item.Id } }).Products.Single().QtyAvailable);
            // The product's Stock tab shows what the server holds.
            var product = Open<Qualetec.Windows.Presentation.Product.Forms.ProductForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new EditCommand(new ProductCommandInfo { UniqueId = item.Id, ProductItemId = item.Id, ProductType = TordeMex.ProductType.Inventory })));
            // The stock tab's quantity on hand agrees with the server's 4.
            Assert.Equal(4m, product.InventoryControl.QoH);
            product.Close();
        }

        [Fact]
        public void SupplierPayment_OfATickedBill_PaysItInFull()
        {
            TestClient.Show();
            var supplier = NewSupplier("Paint Shop");
            var bill = NewBill(supplier, "PS-9");
            // Ticking the bill sets the amount, as the presenter's own value: no question is asked.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.No)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPaySupplierInvoiceManager>().Execute(new AddCommand()));
                var payment = ((Qualetec.Windows.View.SupplierPayment.ISupplierPaymentView)form).PaymentControl;
                payment.SupplierId = supplier.Id;
                var grid = ((Qualetec.Windows.Controls.Grid.QualetecGrid)payment.InvoiceDueGrid).GridResult;
                // Picking the supplier loads its bills due; only the one bill is expected.
                Dialogs.WaitFor(() => grid.Rows.Count == 1, 120);
                grid.Rows[0].Cells["Ticked"].Value = true;
                // Ticking the row sets the payment amount to the bill's full total, subtotal plus
                // tax.
                Assert.Equal(bill.Subtotal + bill.TaxTotal, payment.Amount);
                form.CommitButton.PerformClick();
                // Waits for the server to record a payment against the bill before checking its
                // status.
                Dialogs.WaitFor(() => Bill(bill.Id).PaidAmount > 0, 120);
            }
            // Paid in full, the bill's status is Paid.
            Assert.Equal((int)TordeMex.SupplierInvoiceStatus.Paid, Bill(bill.Id).StatusId);
        }

        [Fact]
        public void SupplierPayment_AmountTyped_AsksOnceToDistributeIt()
        {
            TestClient.Show();
            var supplier = NewSupplier("Seal Depot");
            NewBill(supplier, "SD-1");
            // asked counts every dialog handed to the handler, so the assertion below proves one
            // question only.
            var asked = 0;
            using (new Dialogs(f => { asked++; Dialogs.Close(f, DialogResult.No); }))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPaySupplierInvoiceManager>().Execute(new AddCommand()));
                var payment = ((Qualetec.Windows.View.SupplierPayment.ISupplierPaymentView)form).PaymentControl;
                payment.SupplierId = supplier.Id;
                var grid = ((Qualetec.Windows.Controls.Grid.QualetecGrid)payment.InvoiceDueGrid).GridResult;
                Dialogs.WaitFor(() => grid.Rows.Count == 1, 120);
                Dialogs.All(form).OfType<NumericUpDown>().Single().Value = 20m;   // typed; No leaves the sum applied, 0, which the presenter sets
                Assert.Equal(new object[] { 1, 0m }, new object[] { asked, payment.Amount });
                form.Close();
            }
        }

        [Fact]
        public void SupplierStatement_Searched_ShowsTheSuppliersBill()
        {
            TestClient.Show();
            var supplier = NewSupplier("Oil Traders");
            var bill = NewBill(supplier, "OT-5");
            var form = Open<QualetecSearchForm>(() => ApplicationManager.Manager<ISupplierInvoiceStatementManager>().Execute(new SearchCommand()));
            var view = (Qualetec.Windows.View.SupplierInvoice.ISupplierInvoiceStatementView)form;
            view.SupplierId = supplier.Id;
            Dialogs.Button(form, "&Search").PerformClick();
            // The statement's data source must hold exactly one row for the supplier.
            var row = (FinanceSummary)Assert.Single((System.Collections.IEnumerable)view.DataSource);
            // A bill due today falls in one ageing column only.
            Assert.Equal(bill.Subtotal + bill.TaxTotal, row.BalanceDueLevel1 + row.BalanceDueLevel2 + row.BalanceDueLevel3 + row.BalanceDueLevel4 + row.BalanceDueLevel5);
            form.Close();
        }
    }
}
