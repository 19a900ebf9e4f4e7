using System;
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
using Qualetec.Windows.View.Supplier;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>Suppliers, purchase orders, receiving, supplier invoices, supplier payments and statements (issue 13).</summary>
    [SettleScreens]
    public class PurchasingTests
    {
        static T Open<T>(Action open) where T : Form
        {
            var before = TestClient.MainWindow.MdiChildren.Where(f => f.Visible).ToList();
            open();
            T form = null;
            Dialogs.WaitFor(() => (form = TestClient.MainWindow.MdiChildren.Except(before).OfType<T>().FirstOrDefault(f => f.Visible)) != null, 120);
            return form;
        }

        static QualetecFormMode AddSupplierThroughScreen(string name, string email)
        {
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<ISupplierManager>().Execute(new AddCommand()));
            var view = (ISupplierView)form;
            view.Supplier.SupplierCode = name.Substring(0, 4);
            view.Supplier.CompanyName = name;
            view.Supplier.Email = email;
            form.CommitButton.PerformClick();
            return form;
        }

        static LineItem[] AddLines(Guid actionId, TordeMex.LineItemType type, Guid? productId)
        {
            var lines = new[] { 4m, 1m }.Select(quantity =>
            {
                var line = LineItem.CreateNew();
                line.ActionId = actionId; line.LineItemType = (int)type;
                line.LineItemSubType = (int)(quantity == 4 && productId.HasValue ? TordeMex.LineItemSubType.Product : TordeMex.LineItemSubType.Custom);
                line.ProductId = quantity == 4 ? productId : null;
                line.ProductDescription = "Part " + quantity; line.Quantity = quantity; line.UnitCost = 10m;
                line.TaxType = (int)TordeMex.TaxType.Taxable;
                return line;
            }).ToArray();
            Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = lines }).Success);
            return lines;
        }

        static SupplierInvoice NewBill(Supplier supplier, string number)
        {
            var bill = SupplierInvoice.CreateNew(TordeMex.InvoiceType.Bill);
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

        [Fact]
        public void Supplier_AddedThroughItsScreen_IsHeldByTheServer_AndFound()
        {
            TestClient.Show();
            // Saved, the add screen closes and the supplier opens for editing (its warnings answered).
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.OK)))
            {
                AddSupplierThroughScreen("Brake World", "sales@brake.co.nz");
                Dialogs.WaitFor(() => Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest { SupplierName = "Brake World" }).Suppliers.Any(), 120);
                var saved = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest { SupplierName = "Brake World" }).Suppliers.Single();
                var supplier = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest { SupplierId = saved.Id }).Suppliers.Single();
                Assert.Equal(new object[] { "Brak", "sales@brake.co.nz", true }, new object[] { supplier.SupplierCode, supplier.Email, supplier.IsActive });

                var find = Open<QualetecSearchForm>(() => TestClient.Click(TestClient.RibbonButton("Suppliers")));
                Dialogs.WaitFor(() => find.Text.Contains("("), 120);   // the screen's own first search is done
                var found = (IFindSupplierView)find;
                found.SearchSupplier.SupplierName = "Brake World";
                Dialogs.Button(find, "&Search").PerformClick();
                var rows = ((Qualetec.Windows.Controls.Grid.QualetecGrid)found.SupplierGrid).GridResult.Rows;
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
                var form = AddSupplierThroughScreen("Clutch Hub", "sales@clutch");
                Dialogs.WaitFor(() => dialogs.Seen.Any(), 120);
                Assert.Contains("Unable to add supplier", dialogs.Seen.First());
                Assert.True(form.Visible);
                form.Close();
            }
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
                Func<PurchaseOrderSummary[]> held = () => Agent.AccountPayableService.FindPurchaseOrderSummary(new FindPurchaseOrderSummaryRequest { SupplierId = supplier.Id }).PurchaseOrders;
                Dialogs.WaitFor(() => held().Any(), 120);
                Assert.Equal("PO-1001", held().Single().OrderNumber);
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
                Assert.Equal((int)TordeMex.SupplierInvoiceStatus.Open, held().Single().StatusId);
                // Saved, the bill reopens for editing and loads its lines in the background: let it settle.
                Dialogs.RunFor(5);
            }
        }

        [Fact]
        public void PurchaseOrder_Billed_BecomesASupplierInvoiceOfItsLines()
        {
            TestClient.Show();
            var supplier = NewSupplier("Hose Mart");
            var order = PurchaseOrder.CreateNew();
            order.SupplierId = supplier.Id; order.OrderNumber = "PO-3001"; order.OrderDate = order.PromisedDate = DateTime.Today; order.StatusId = (int)TordeMex.PurchaseOrderStatus.Received;
            Assert.True(Agent.AccountPayableService.AddPurchaseOrder(new AddPurchaseOrderRequest { PurchaseOrder = order }).Success);
            AddLines(order.Id, TordeMex.LineItemType.PurchaseOrder, null);
            Func<SupplierInvoiceSummary[]> bills = () => Agent.AccountPayableService.FindSupplierInvoiceSummary(new FindSupplierInvoiceSummaryRequest { SupplierId = supplier.Id }).SupplierInvoices;
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPurchaseOrderManager>().Execute(new EditCommand(new PurchaseOrderCommandInfo { UniqueId = order.Id })));
                var bill = Open<QualetecFormMode>(() => Dialogs.Button(form, "&Bill").PerformClick());
                Dialogs.WaitFor(() => bills().Any(), 120);
                bill.Close();
                form.Close();
            }
            Assert.Equal(50m, Bill(bills().Single().Id).Subtotal);
        }

        [Fact]
        public void SupplierInvoice_Voided_ThroughItsScreen()
        {
            TestClient.Show();
            var bill = NewBill(NewSupplier("Glass Co"), "GC-4");
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo { UniqueId = bill.Id })));
                Dialogs.Button(form, "&Void").PerformClick();
                Dialogs.WaitFor(() => Bill(bill.Id).IsVoid, 120);
                form.Close();
            }
        }

        [Fact]
        public void SupplierInvoiceLine_EditedOnItsScreen_KeepsTheNewQuantity()
        {
            TestClient.Show();
            var bill = NewBill(NewSupplier("Belt Barn"), "BB-2");
            var line = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = bill.Id }).LineItems.Single(l => l.Quantity == 1);
            using (new Dialogs(f => { ((Qualetec.Windows.View.LineItem.ILineItemView)f).LineItemControl.Quantity = 3; ((QualetecFormMode)f).CommitButton.PerformClick(); }))
                ApplicationManager.Manager<ILineItemManager>().Execute(new EditCommand(new LineItemCommandInfo { UniqueId = line.Id, LineItemType = TordeMex.LineItemType.SupplierInvoiceTable, LineItemSubType = TordeMex.LineItemSubType.Custom }, FormModal.Modal, SavingType.Text));
            Assert.Equal(70m, Bill(bill.Id).Subtotal);
        }

        [Fact]
        public void ReceiveItems_AgainstAnOrder_RaiseTheStockOnHand()
        {
            TestClient.Show();
            var supplier = NewSupplier("Filter Co");
            var item = new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>", ProductDescription = "Air filter" };
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = new[] { item } }).Success);
            var order = PurchaseOrder.CreateNew();
            order.SupplierId = supplier.Id; order.OrderNumber = "PO-2001"; order.OrderDate = DateTime.Today; order.StatusId = (int)TordeMex.PurchaseOrderStatus.Open;
            Assert.True(Agent.AccountPayableService.AddPurchaseOrder(new AddPurchaseOrderRequest { PurchaseOrder = order }).Success);
            var lines = AddLines(order.Id, TordeMex.LineItemType.PurchaseOrder, item.Id);
            // The order's Receive opens the receive screen modally: each line gets its quantity received, then Save.
            using (new Dialogs(f =>
            {
                var receive = f as Qualetec.Windows.Presentation.PurchaseOrder.Forms.ReceiveItemForm;
                if (receive == null) { Dialogs.Close(f, DialogResult.OK); return; }
                foreach (DataGridViewRow row in ((Qualetec.Windows.Controls.Grid.QualetecGrid)receive.ReceiveItem.LineItemsControl).GridResult.Rows)
                    row.Cells["QtyReceived"].Value = ((LineItem)row.DataBoundItem).Quantity;
                receive.CommitButton.PerformClick();
            }))
                ApplicationManager.Manager<IReceiveItemManager>().Execute(new EditCommand(new ReceiveItemCommandInfo { UniqueId = order.Id }, FormModal.True, SavingType.CustomEvent));

            Assert.Equal((int)TordeMex.PurchaseOrderStatus.Received, Agent.AccountPayableService.FindPurchaseOrder(new FindPurchaseOrderRequest { PurchaseOrderId = order.Id }).PurchaseOrders.Single().StatusId);
            Assert.Equal(new decimal?[] { 4m, 1m }, Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = order.Id }).LineItems.OrderByDescending(l => l.Quantity).Select(l => l.QtyReceived));
            Assert.Equal(4m, Agent.ProductService.FindProductSummary(new FindProductSummaryRequest { ProductIds = new[] { item.Id } }).Products.Single().QtyAvailable);
            // The product's Stock tab shows what the server holds.
            var product = Open<Qualetec.Windows.Presentation.Product.Forms.ProductForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new EditCommand(new ProductCommandInfo { UniqueId = item.Id, ProductItemId = item.Id, ProductType = TordeMex.ProductType.Inventory })));
            Assert.Equal(4m, product.InventoryControl.QoH);
            product.Close();
        }

        [Fact]
        public void SupplierPayment_OfATickedBill_PaysItInFull()
        {
            TestClient.Show();
            var supplier = NewSupplier("Paint Shop");
            var bill = NewBill(supplier, "PS-9");
            // Ticking the bill sets the amount, which asks whether to distribute it: No.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.No)))
            {
                var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IPaySupplierInvoiceManager>().Execute(new AddCommand()));
                var payment = ((Qualetec.Windows.View.SupplierPayment.ISupplierPaymentView)form).PaymentControl;
                payment.SupplierId = supplier.Id;
                var grid = ((Qualetec.Windows.Controls.Grid.QualetecGrid)payment.InvoiceDueGrid).GridResult;
                Dialogs.WaitFor(() => grid.Rows.Count == 1, 120);
                grid.Rows[0].Cells["Ticked"].Value = true;
                Assert.Equal(bill.Subtotal + bill.TaxTotal, payment.Amount);
                form.CommitButton.PerformClick();
                Dialogs.WaitFor(() => Bill(bill.Id).PaidAmount > 0, 120);
            }
            Assert.Equal((int)TordeMex.SupplierInvoiceStatus.PaidInFull, Bill(bill.Id).StatusId);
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
            var row = (FinanceSummary)Assert.Single((System.Collections.IEnumerable)view.DataSource);
            // A bill due today falls in one ageing column only.
            Assert.Equal(bill.Subtotal + bill.TaxTotal, row.BalanceDueLevel1 + row.BalanceDueLevel2 + row.BalanceDueLevel3 + row.BalanceDueLevel4 + row.BalanceDueLevel5);
            form.Close();
        }
    }
}
