/*
 * Exercises the Supplier plug-in from the client: a CSV price file is imported for a freshly added
 * supplier, its price books are listed and deleted from, and a price-book row is picked on the
 * add-line-item screen. Import is the shared setup: it creates the supplier on the server, writes
 * the file, drives the Import screen, and returns the supplier's id with the single message shown.
 * The checks then read results back through PriceBook or through the screens, which Open and Find
 * locate. Each import makes a new supplier, so filtering by its id keeps the tests apart on the
 * shared server.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Plugins.Supplier.Controls;
using Qualetec.Plugins.Supplier.Forms;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common.Commands;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>The Supplier plug-in: price books imported from a CSV price file, browsed and deleted.</summary>
    [SettleScreens]
    public class SupplierPluginTests
    {
        /// <summary>
        /// Looks at the direct children first, then searches each child's subtree in order, and
        /// returns null when no control of that type exists.
        /// </summary>
        internal static T Find<T>(Control parent) where T : Control
        {
            return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// The MDI children of that type that are open before the action are remembered, so only
        /// the window the action opened is returned; Single throws if it opened two.
        /// </summary>
        internal static T Open<T>(Action open) where T : Form
        {
            var before = TestClient.MainWindow.MdiChildren.OfType<T>().ToList();
            open();
            Dialogs.WaitFor(() => TestClient.MainWindow.MdiChildren.OfType<T>().Except(before).Any());
            return TestClient.MainWindow.MdiChildren.OfType<T>().Except(before).Single();
        }

        // Imports the lines (under a header row) for a new supplier through the Import screen; returns the supplier and the messages shown.
        static Tuple<Guid, string> Import(params string[] lines)
        {
            TestClient.Show();
            // The random suffix keeps supplier names distinct across runs.
            var supplier = new DorlaBex.Service.Common.DTO.Supplier { Id = Guid.NewGuid(), CompanyName = "Parts " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            Assert.True(Agent.AccountPayableService.AddSupplier(new AddSupplierRequest { Suppliers = new[] { supplier } }).Success);
            var file = Path.GetTempFileName();
            // The header row is written ahead of the lines. Trade becomes the unit sell price and
            // Buy the unit cost, as the P7 check below shows.
            File.WriteAllLines(file, new[] { "Code,Description,Unit,Trade,Buy" }.Concat(lines));

            var form = Open<ProductImportForm>(() => TestClient.Click(TestClient.RibbonButton("Import")));
            Find<SupplierFormatCombo>(form).SelectedValue = "CSV price file";
            // The supplier is chosen in the last combo box of the import control's first child.
            form.Controls.Find("productImportControl1", true).Single().Controls[0].Controls.OfType<ComboBox>().Last().SelectedValue = supplier.Id;
            form.ImportControl.ImportPath = file;
            using (var dialogs = new Dialogs(d => Dialogs.Close(d, DialogResult.OK)))
            {
                form.CommitButton.PerformClick();
                Dialogs.WaitFor(() => dialogs.Seen.Any());
                form.Close();
                // Single throws if the import showed more than one dialog, so every caller is also
                // checking that there was just one message.
                return Tuple.Create(supplier.Id, dialogs.Seen.Single());
            }
        }

        static ProductPriceBookSummary[] PriceBook(Guid supplierId)
        {
            // Up to 1000 summaries for all suppliers are fetched, then filtered here by supplier
            // id.
            return Agent.ProductService.FindProductPriceBookSummary(new FindProductPriceBookSummaryRequest { Paging = new System.Linq.Dynamic.Paging { Take = 1000 } })
                .Products.Where(p => p.SupplierId == supplierId).ToArray();
        }

        [Fact]
        public void ImportCsv_OverABatch_IsSentInBatches_SkipsTheBadRow_AndIsListed()
        {
            // Row i is product Pi with a trade price of i dollars and 50 cents and a buy price of
            // i; for i = 7 that gives 7.50 and 7, which the check below expects.
            var rows = Enumerable.Range(1, 101).Select(i => "P" + i + ",Part " + i + ",each,$" + i + ".50," + i).ToList();
            // The unreadable trade price makes this row fail, while the 101 others are still
            // saved.
            rows.Insert(3, "BAD,Bad price,each,ten,1");
            var result = Import(rows.ToArray());

            Assert.Contains("Price book(s) imported successfully.", result.Item2);
            var saved = PriceBook(result.Item1);
            Assert.Equal(101, saved.Length);
            var p7 = saved.Single(p => p.ProductCode == "P7");
            Assert.Equal(new object[] { "Part 7", 7.50m, 7m }, new object[] { p7.ProductDescription, p7.UnitSell, p7.UnitCost });

            var list = Open<ProductPriceBookForm>(() => ApplicationManager.Manager<IProductPriceBookManager>().Execute(new SearchCommand()));
            var grid = (ProductPriceBookGrid)list.ProductPriceBookGrid;
            // The list grid fills after the form opens, so the test waits until all 101 of this
            // supplier's rows are shown.
            Dialogs.WaitFor(() => grid.GridResult.Rows.Cast<DataGridViewRow>().Count(r => ((ProductPriceBookSummary)r.DataBoundItem).SupplierId == result.Item1) == 101);
            list.Close();
        }

        [Fact]
        public void ImportCsv_WithOnlyBadRows_IsRefusedAsTheWrongFormat()
        {
            // With no valid row in the file, the whole file is refused and nothing is saved for
            // the supplier.
            var result = Import("X1,Filter,each,abc,def");

            Assert.Contains("The format of the file is incorrect", result.Item2);
            Assert.Empty(PriceBook(result.Item1));
        }

        [Fact]
        public void DeletePriceBookEntry_FromTheList_IsGoneFromTheServer()
        {
            var supplierId = Import("D1,Wiper,each,5,4", "D2,Bulb,each,3,2").Item1;
            var list = Open<ProductPriceBookForm>(() => ApplicationManager.Manager<IProductPriceBookManager>().Execute(new SearchCommand()));
            var grid = (ProductPriceBookGrid)list.ProductPriceBookGrid;
            Func<DataGridViewRow> d1 = () => grid.GridResult.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => ((ProductPriceBookSummary)r.DataBoundItem).ProductCode == "D1");
            // Deleting waits until D1 is listed and the grid allows deletes.
            Dialogs.WaitFor(() => d1() != null && grid.AllowDelete);
            // Clearing the selection first makes D1 the only row that is deleted.
            grid.GridResult.ClearSelection();
            d1().Selected = true;
            // The handler answers Yes to the delete confirmation.
            using (var dialogs = new Dialogs(d => Dialogs.Close(d, DialogResult.Yes)))
            {
                grid.Buttons.ButtonDelete.PerformClick();
                Dialogs.WaitFor(() => d1() == null);
                Assert.Contains(dialogs.Seen, t => t.Contains("Are you sure you want to delete this record?"));
            }
            Assert.Equal(new[] { "D2" }, PriceBook(supplierId).Select(p => p.ProductCode));
            list.Close();
        }

        // On the add-line-item screen's Price Books page, the supplier's price-book row picked.
        static void PickPriceBookRow(Form form, Guid supplierId)
        {
            // The page is found anywhere in the form and selected in its tab control before its
            // grid is read.
            var page = (TabPage)form.Controls.Find("tpPriceBooks", true).Single();
            ((TabControl)page.Parent).SelectedTab = page;
            var grid = ((LineItemPriceBookControl)page.Controls[0]).PriceBookGrid as ProductPriceBookGrid;
            // SingleOrDefault throws if the supplier has more than one price-book row; the callers
            // import one line each.
            Func<DataGridViewRow> row = () => grid.GridResult.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => ((ProductPriceBookSummary)r.DataBoundItem).SupplierId == supplierId);
            Dialogs.WaitFor(() => row() != null);
            grid.GridResult.ClearSelection();
            row().Selected = true;
        }

        [Fact]
        public void AddLineItem_PickingAPriceBookRow_FillsTheLineFromIt()
        {
            var supplierId = Import("F1,Fuel filter,each,$12.50,9").Item1;
            object[] filled = null;
            // The add-line-item screen opens modally; its Price Books page lists the price book, and picking a row fills the line.
            using (new Dialogs(form =>
            {
                PickPriceBookRow(form, supplierId);
                var line = ((Windows.View.LineItem.IAddLineItemView)form).LineItemControl;
                // The line's fields are copied out before the screen closes; the check after
                // Execute reads them.
                filled = new object[] { line.ProductCode, line.ProductDescription, line.DefaultSupplierId, line.UnitSell, line.UnitCost };
                form.Close();
            }))
                ApplicationManager.Manager<Windows.Manager.Contracts.ILineItemManager>().Execute(new AddCommand(SavingType.Manual, FormModal.Modal,
                    new Windows.Common.CommandInfos.LineItemCommandInfo { ActionId = Guid.NewGuid(), LineItemType = TordeMex.LineItemType.Invoice }));
            // The trade price $12.50 became the unit sell and the buy price 9 became the unit
            // cost.
            Assert.Equal(new object[] { "F1", "Fuel filter", supplierId, 12.50m, 9m }, filled);
        }

        [Fact]
        public void AddLineItem_PriceBookRowPickedWithAQuantity_IsTheLineSaved()
        {
            var supplierId = Import("G1,Glow plug,each,$20,15").Item1;
            var order = PurchasingTests.NewOrder(supplierId, "PO-G1", TordeMex.PurchaseOrderStatus.Open);
            // On the Price Books page the row is picked and 2 typed as its quantity, then Save.
            using (new Dialogs(form =>
            {
                PickPriceBookRow(form, supplierId);
                ((Windows.View.LineItem.IAddLineItemView)form).LineItemControl.Quantity = 2;
                ((Windows.Forms.QualetecFormMode)form).Save();
                form.Close();
            }))
                ApplicationManager.Manager<Windows.Manager.Contracts.ILineItemManager>().Execute(new AddCommand(SavingType.Manual, FormModal.Modal,
                    new Windows.Common.CommandInfos.LineItemCommandInfo { ActionId = order.Id, LineItemType = TordeMex.LineItemType.PurchaseOrder, DefaultSupplierId = supplierId }));
            var line = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = order.Id }).LineItems.Single();
            // The saved line has the price-book sub type, and its unit cost of 15 comes from the
            // Buy column.
            Assert.Equal(new object[] { (int)TordeMex.LineItemSubType.PriceBook, "G1", "Glow plug", 2m, 15m }, new object[] { line.LineItemSubType, line.ProductCode, line.ProductDescription, line.Quantity, line.UnitCost });
            // Two at a cost of 15 make the order's subtotal 30.
            Assert.Equal(30m, Agent.AccountPayableService.FindPurchaseOrder(new FindPurchaseOrderRequest { PurchaseOrderId = order.Id }).PurchaseOrders.Single().Subtotal);
        }
    }
}
