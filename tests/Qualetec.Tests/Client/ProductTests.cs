/*
 * Drives the desktop client's product, category and stock-location screens through their managers
 * and commands, then checks what the product service holds. Each test calls Start first, creates
 * data through the service or the screens, and opens screens with Open, which waits for a new MDI
 * child of the wanted type. Find walks a form's control tree to reach grids, buttons and combos
 * nested inside panels and tabs. Dialogs raised while a Dialogs scope is open go to the handler
 * given to it, which picks a product type or a kit line, or just closes them. Results are read
 * back from the service rather than from the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Desktop.Controls.Product;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Category.Forms;
using Qualetec.Windows.Presentation.Location.Forms;
using Qualetec.Windows.Presentation.Product.Forms;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>Products and inventory: products of each type, stock adjustment, categories, stock locations.</summary>
    [SettleScreens]
    public class ProductTests
    {
        // The product service is first used before any form exists (see FrameworkTests.SignIn).
        static void Start()
        {
            TestClient.Show();
            // The request is empty and the reply is discarded; only the call itself matters here.
            Agent.ProductService.FindLocation(new FindLocationRequest());
        }

        static T Find<T>(Control parent) where T : Control
        {
            // Searches breadth-first at each level: direct children of type T win, otherwise each
            // child is searched in order and the first non-null hit is returned. Null means no
            // match anywhere below parent, so callers that cast or click on the result fail at
            // once.
            return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        static T Open<T>(Action open) where T : Form
        {
            // The snapshot of already-open forms of type T lets a second screen of the same type
            // be told apart from the new one.
            var before = TestClient.MainWindow.MdiChildren.OfType<T>().ToList();
            open();
            Dialogs.WaitFor(() => TestClient.MainWindow.MdiChildren.OfType<T>().Except(before).Any());
            // Single throws if the action opened two new forms of type T, so each call must open
            // exactly one.
            return TestClient.MainWindow.MdiChildren.OfType<T>().Except(before).Single();
        }

        [Fact]
        public void AddProduct_OfTheTypePickedInTheTypeDialog_IsSavedAsThatTypeOnTheServer()
        {
            Start();
            // Runs the whole add-and-save path once per type, reusing the same Dialogs handler
            // pattern with a different radio button.
            foreach (var type in new[] { TordeMex.ProductType.Inventory, TordeMex.ProductType.NonInventory })
            {
                ProductForm form;
                // The type dialog is answered by ticking the radio named for the current type and
                // closing with OK; the search includes nested controls, and [0] assumes the button
                // exists.
                using (new Dialogs(d => { ((RadioButton)d.Controls.Find(type == TordeMex.ProductType.Inventory ? "rbInventory" : "rbNonInventory", true)[0]).Checked = true; Dialogs.Close(d, DialogResult.OK); }))
                    form = Open<ProductForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new AddCommand()));
                // Only an Inventory product gets the inventory control, so its presence must match
                // the type picked.
                Assert.Equal(type == TordeMex.ProductType.Inventory, form.InventoryControl != null);
                form.ProductControl.ProductDescription = "Oil filter " + type;
                form.ProductControl.UnitSell = 12.5m;
                if (form.InventoryControl != null)
                    form.InventoryControl.MinimumReOrder = 4;
                form.Save();

                // The description carries the type name, so the two passes save two distinct
                // products and Single finds exactly one per pass.
                var saved = Agent.ProductService.FindProductSummary(new FindProductSummaryRequest()).Products.Single(p => p.Description == "Oil filter " + type);
                Assert.Equal((int)type, saved.ProductTypeId);
                Assert.Equal(12.5m, saved.UnitSell);
                if (type == TordeMex.ProductType.Inventory)
                    Assert.Equal(4, Agent.ProductService.FindProductInventory(new FindProductInventoryRequest { ProductId = saved.Id }).Products.Single().MinimumReOrder);
            }
        }

        [Fact]
        public void AddServiceItemAndKit_PickedInTheTypeDialog_AreSavedAsThoseTypes_AKitNeedsACode()
        {
            Start();
            // The handler closes over pick, so changing it to "rbKit" further down makes the same
            // handler choose the kit on the second Add.
            var pick = "rbService";
            // Every match of the name is ticked; a dialog with no such radio, such as a warning
            // message, is only closed with OK.
            using (var dialogs = new Dialogs(d => { foreach (RadioButton r in d.Controls.Find(pick, true)) r.Checked = true; Dialogs.Close(d, DialogResult.OK); }))
            {
                var service = Open<ServiceItemForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new AddCommand()));
                service.ServiceItemControl.ProductDescription = "Wheel alignment";
                service.ServiceItemControl.UnitSell = 80m;
                service.Save();

                pick = "rbKit";
                var kit = Open<ProductKitForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new AddCommand()));
                kit.ProductKitControl.ProductDescription = "Service kit";
                kit.ProductKitControl.UnitSell = 99m;
                // This first save lacks a product code and is refused; its warning goes through
                // the same handler and is recorded in Seen.
                kit.Save();
                Dialogs.WaitFor(() => dialogs.Seen.Any(t => t.Contains("The ProductCode field is required")));
                // With the code filled in, the second save goes through and the kit is stored.
                kit.ProductKitControl.ProductCode = "KIT1";
                kit.Save();
            }

            var products = Agent.ProductService.FindProductSummary(new FindProductSummaryRequest()).Products;
            Assert.Equal((int)TordeMex.ProductType.Service, products.Single(p => p.Description == "Wheel alignment").ProductTypeId);
            Assert.Equal((int)TordeMex.ProductType.Kit, products.Single(p => p.Description == "Service kit").ProductTypeId);
        }

        [Fact]
        public void AddKitComponent_FromTheKitsItemGrid_IsSavedUnderTheKit()
        {
            Start();
            // products[0] (type 3, priced 0) is used as the kit and products[1] (type 2, priced
            // 15) as the fluid; the random code suffix keeps codes distinct across runs.
            var products = new[] { 3, 2 }.Select(type => new ProductItem { Id = Guid.NewGuid(), ProductType = type, ProductCode = "KC" + type + Guid.NewGuid().ToString("N").Substring(0, 6), ProductDescription = type == 3 ? "Brake kit" : "Brake fluid", UnitSell = type == 3 ? 0m : 15m }).ToArray();
            Assert.True(Agent.ProductService.AddProductItem(new AddProductItemRequest { Products = products }).Success);
            var kit = products[0];
            var fluid = products[1];

            // opened as the product list opens a kit; on its Items page the grid's Add opens the line screen, where the fluid is picked and saved
            var form = Open<ProductKitForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new EditCommand(new ProductCommandInfo { UniqueId = kit.Id, ProductItemId = kit.Id, ProductType = TordeMex.ProductType.Kit })));
            // The items grid sits on a tab page whose parent is the tab control; selecting that
            // page makes the grid's Add button usable.
            var items = (Windows.Controls.Grid.QualetecGrid)form.KitsetChild;
            ((TabControl)items.Parent.Parent).SelectedTab = (TabPage)items.Parent;
            using (new Dialogs(d =>
            {
                var grid = Find<DataGridView>(Find<Windows.Presentation.LineItem.Controls.ProductSelectionGrid>(d));
                // The row is looked up afresh each time because the grid fills in the background
                // and rows may be rebuilt.
                Func<DataGridViewRow> row = () => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((ProductItem)r.DataBoundItem).Id == fluid.Id);
                Dialogs.WaitFor(() => row() != null);
                grid.ClearSelection();
                row().Selected = true;
                ((Windows.Forms.QualetecFormMode)d).CommitButton.PerformClick();
                d.Close();
            }))
                items.Buttons.ButtonAdd.PerformClick();

            var item = Agent.ProductService.FindProductKitItem(new FindProductKitItemRequest { KitsetHeaderId = kit.Id }).KitItems.Single();
            Assert.Equal(fluid.Id, item.ProductItemId);
            // The kit was created with a sell price of 0, and the test expects it to read 15, the
            // fluid's price, once the fluid is its only component.
            Assert.Equal(15m, Agent.ProductService.FindProductItem(new FindProductItemRequest { ProductIds = new[] { kit.Id } }).Products.Single().UnitSell);
            // Waits for the kit grid to show a selection before closing, so the form is not closed
            // mid-refresh.
            Dialogs.WaitFor(() => form.KitsetChild.SelectedProduct != null);
            form.Close();
        }

        [Fact]
        public void AdjustStock_NewQuantityInTheGrid_IsHeldOnTheServer()
        {
            Start();
            var item = new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>", ProductDescription = "Brake pad" };
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = new[] { item } }).Success);

            var form = Open<AdjustInventoryForm>(() => ApplicationManager.Manager<IAdjustInventoryManager>().Execute(new AdjustInventoryCommand(new ProductCommandInfo { UniqueId = item.Id })));
            var grid = Find<DataGridView>(form);
            Dialogs.WaitFor(() => grid.Rows.Count > 0);
            // NewQuantity is set as the text "7" on the row found by description; the commit then
            // sends it to the server.
            grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Description"].Value == "Brake pad").Cells["NewQuantity"].Value = "7";
            form.CommitButton.PerformClick();

            var saved = Agent.ProductService.FindProductSummary(new FindProductSummaryRequest { ProductIds = new[] { item.Id } }).Products.Single();
            // QtyAvailable reflects the adjustment: a new product starts with no stock, so 7 comes
            // only from this screen.
            Assert.Equal(7m, saved.QtyAvailable);
        }

        [Fact]
        public void AdjustStock_FromTheProductForm_IsShownThere_AndItsSaveKeepsIt()
        {
            Start();
            var item = new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>", ProductDescription = "Wiper blade" };
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = new[] { item } }).Success);
            var product = Open<ProductForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new EditCommand(new ProductCommandInfo { UniqueId = item.Id, ProductType = TordeMex.ProductType.Inventory })));

            var stock = (Control)product.InventoryControl;
            ((TabControl)stock.Parent.Parent).SelectedTab = (TabPage)stock.Parent;
            // The first button found under the stock control is the one that opens the adjust
            // screen.
            var form = Open<AdjustInventoryForm>(() => Find<Button>(stock).PerformClick());
            var grid = Find<DataGridView>(form);
            Dialogs.WaitFor(() => grid.Rows.Count > 0);
            grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Description"].Value == "Wiper blade").Cells["NewQuantity"].Value = "7";
            form.CommitButton.PerformClick();
            // The product form's quantity on hand updates from the adjustment without being
            // reopened.
            Assert.Equal(7m, product.InventoryControl.QoH);

            product.InventoryControl.MinimumReOrder = 2;
            product.Save();
            // The product's own save, made after the adjustment, must leave the server quantity at
            // 7.
            Assert.Equal(7m, Agent.ProductService.FindProductInventory(new FindProductInventoryRequest { ProductId = item.Id }).Products.Single().QoH);
        }

        [Fact]
        public void BinLocation_PickedAloneOnTheProductForm_EnablesSave_AndIsSaved()
        {
            Start();
            var location = new Location { Id = Guid.NewGuid(), LocationName = "Top shelf" };
            Assert.True(Agent.ProductService.AddLocation(new AddLocationRequest { Locations = new[] { location } }).Success);
            var item = new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>", ProductDescription = "Oil filter" };
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = new[] { item } }).Success);
            var product = Open<ProductForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new EditCommand(new ProductCommandInfo { UniqueId = item.Id, ProductType = TordeMex.ProductType.Inventory })));
            // Waits for the product to load so the form starts unchanged.
            Dialogs.WaitFor(() => product.ProductControl.ProductDescription == "Oil filter");
            // An unchanged form offers no save.
            Assert.False(product.CommitButton.Enabled);

            // Setting only the bin location must count as a change that enables Save.
            Find<LocationsCombo>(product).LocationId = location.Id;
            Assert.True(product.CommitButton.Enabled);
            product.Save();
            Assert.Equal(location.Id, Agent.ProductService.FindProductInventory(new FindProductInventoryRequest { ProductId = item.Id }).Products.Single().BinLocation);
        }

        [Fact]
        public void AddCategory_IsSaved_AndTheSameNameAgainIsRefused()
        {
            Start();
            // Every dialog here is closed with OK, including the refusal of the duplicate.
            using (var dialogs = new Dialogs(d => Dialogs.Close(d, DialogResult.OK)))
            {
                // The same name is saved twice; the second attempt is expected to be refused with
                // "Unable to add category".
                foreach (var i in new[] { 1, 2 })
                {
                    var form = Open<CategoryForm>(() => ApplicationManager.Manager<ICategoryManager>().Execute(new AddCommand()));
                    form.Category.Description = "Filters";
                    form.Save();
                }
                Assert.Contains(dialogs.Seen, t => t.Contains("Unable to add category"));
            // Only one "Filters" category must exist on the server after both attempts.
            Assert.Single(Agent.ProductService.FindCategory(new FindCategoryRequest()).Categories, c => c.CategoryName == "Filters");
            }
        }

        [Fact]
        public void AddLocation_FromTheProductsBinLocationMenu_IsSavedAndPicked()
        {
            Start();
            using (new Dialogs(d => Dialogs.Close(d, DialogResult.OK)))
            {
                var product = Open<ProductForm>(() => ApplicationManager.Manager<IProductManager>().Execute(new AddCommand()));
                // The first item of the location combo's context menu opens the location screen.
                Find<LocationsCombo>(product).ContextMenuStrip.Items[0].PerformClick();
                // The location screen is found in Application.OpenForms rather than among the MDI
                // children, so Open is not used for it.
                Dialogs.WaitFor(() => Application.OpenForms.OfType<LocationForm>().Any());
                var form = Application.OpenForms.OfType<LocationForm>().Single();
                form.Location.LocationName = "Back shelf";
                form.Save();

                var saved = Agent.ProductService.FindLocation(new FindLocationRequest()).Locations.Single(l => l.LocationName == "Back shelf");
                // Once saved, the new location is picked on the product form that opened it.
                Dialogs.WaitFor(() => product.ProductControl.BinLocation == saved.Id);
                product.Close();
            }
        }
    }
}
