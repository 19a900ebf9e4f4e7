/*
 * These tests drive the desktop client's quote and work-order screens end to end and check each
 * outcome against the server through the Agent services. Each test makes its own customer with a
 * random code, so runs do not collide. It opens screens with the application managers' Add, Edit
 * and Search commands, presses buttons found by their captions, and reads results back using the
 * UniqueId of whichever form is left open. Screens load and bind in the background, so every step
 * waits: Opened polls for a visible MDI child of a type, and Settle waits until the combo boxes go
 * quiet. Handlers given to a Dialogs scope answer the windows raised while it is open, and most
 * tests end with CloseAll so the next one starts with an empty main window.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Desktop.Controls.LineItem;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.LineItem.Forms;
using Qualetec.Windows.Presentation.Quote.Forms;
using Qualetec.Windows.Presentation.WorkOrder.Controls;
using Qualetec.Windows.Presentation.WorkOrder.Forms;
using Qualetec.Windows.View.LineItem;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>Sales documents: quotes, work orders, line items, bookings, duplicates and templates.</summary>
    [SettleScreens]
    public class SalesDocumentTests
    {
        /// <summary>
        /// Makes a customer on the server and hands back the same object, whose Id the screens and
        /// assertions then use.
        /// </summary>
        static Customer AddCustomer()
        {
            TestClient.Show();
            // Screens left open by an earlier test could otherwise satisfy Opened and give the
            // wrong form.
            foreach (var child in TestClient.MainWindow.MdiChildren) child.Close();
            var customer = (Customer)Customer.CreateNew();
            // The code is 'S' followed by the first 8 hex digits of a new GUID, 9 characters in
            // all, so each run gets a fresh code.
            customer.CustomerCode = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);
            customer.CustomerName = "Sales Motors " + customer.CustomerCode;
            // The Success check makes a failed insert stop the test here, before any screen
            // depends on the customer.
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            return customer;
        }

        /// <summary>
        /// Assigns inside the wait condition, so the form found by the last successful poll is the
        /// one returned; when several visible forms of T are open, the last one in MdiChildren
        /// order wins.
        /// </summary>
        static T Opened<T>() where T : Form
        {
            T form = null;
            // Only visible forms count, so a form still being built or already hidden is skipped.
            Dialogs.WaitFor(() => (form = TestClient.MainWindow.MdiChildren.OfType<T>().LastOrDefault(f => f.Visible)) != null);
            return form;
        }

        /// <summary>
        /// Depth-first search of the control tree: for each child, the child itself (cast to T, or
        /// null if it is another type) is tried before its own descendants, and the first control
        /// that passes match is returned; null if none does.
        /// </summary>
        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c as T, Find(c, match) }).FirstOrDefault(c => c != null && match(c));
        }

        // The contact combos load on a pool thread and Invoke back: the test waits until none has bound for a second.
        static void Settle(Control control)
        {
            // The combo's private _binding flag is read by reflection; it is treated as true while
            // a combo is still binding its data.
            var binding = typeof(QualetecMultiColumnComboBox).GetField("_binding", BindingFlags.Instance | BindingFlags.NonPublic);
            var quiet = DateTime.Now.AddSeconds(1);
            // Declared as null first so the lambda can call itself on each child control.
            Func<Control, bool> busy = null;
            busy = c => c is QualetecMultiColumnComboBox && (bool)binding.GetValue(c) || c.Controls.Cast<Control>().Any(busy);
            // While any combo under control is binding, the deadline moves one second ahead and
            // the condition stays false. Example: binding is seen at 0.4 s, so quiet becomes 1.4
            // s; polls after that find nothing binding, and the wait ends at the first poll past
            // 1.4 s.
            Dialogs.WaitFor(() => busy(control) ? (quiet = DateTime.Now.AddSeconds(1)) < DateTime.Now : DateTime.Now > quiet);
        }

        // A quote added through its screen, as saved on the server.
        static Quote SaveQuote(Customer customer)
        {
            // SaveAndRemainOpen keeps the quote screen open after saving, so its UniqueId can be
            // read back afterwards.
            ApplicationManager.Manager<IQuoteManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, new QuoteCommandInfo { CustomerId = customer.Id }));
            var form = Opened<QuoteForm>();
            form.QuoteControl.Reference = "REF-8";
            form.QuoteControl.Memo = "Front brakes";
            form.Save();
            // Lets the contact combos finish loading before the server is queried.
            Settle(TestClient.MainWindow);
            // Single throws unless the server returns exactly one quote for that id.
            return Agent.AccountReceivableService.FindQuote(new FindQuoteRequest { QuoteId = Opened<QuoteForm>().UniqueId }).Quotes.Single();
        }

        // A work order added through its screen, as saved on the server; its edit screen stays open.
        static WorkOrder SaveWorkOrder(Customer customer)
        {
            ApplicationManager.Manager<IWorkOrderManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, new WorkOrderCommandInfo { CustomerId = customer.Id }));
            var form = Opened<WorkOrderForm>();
            form.WorkOrderControl.Reference = "WO-9";
            // Takes the first payment term the server lists, so at least one must exist or First
            // throws.
            form.WorkOrderControl.PaymentTermId = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.First().Id;
            form.Save();
            Settle(TestClient.MainWindow);
            return Agent.AccountReceivableService.FindWorkOrder(new FindWorkOrderRequest { WorkOrderId = Opened<WorkOrderForm>().UniqueId }).WorkOrders.Single();
        }

        /// <summary>
        /// Builds an unsaved custom line attached to a quote or work order through actionId, with
        /// quantity 1 at a unit sell of 80; tests that check for "Brake pads" rely on this default
        /// description.
        /// </summary>
        static LineItem Line(Guid actionId, TordeMex.LineItemType type)
        {
            var line = LineItem.CreateNew();
            line.ActionId = actionId;
            line.LineItemType = (int)type;
            line.LineItemSubType = (int)TordeMex.LineItemSubType.Custom;
            line.ProductDescription = "Brake pads";
            line.Quantity = 1;
            line.UnitSell = 80m;
            return line;
        }

        static void CloseAll()
        {
            foreach (var child in TestClient.MainWindow.MdiChildren) child.Close();
            // Closing screens can start background combo loads, which must finish before the next
            // screen is opened.
            Settle(TestClient.MainWindow);
        }

        [Fact]
        public void Quote_WithALineItem_IsAcceptedIntoAWorkOrder()
        {
            var customer = AddCustomer();
            var quote = SaveQuote(customer);
            // The line is added through the service rather than the screen, so it exists before
            // the quote is reopened for editing.
            Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = new[] { Line(quote.Id, TordeMex.LineItemType.Quote) } }).Success);

            // Opening the saved quote again lets its edit screen load the new line.
            ApplicationManager.Manager<IQuoteManager>().Execute(new EditCommand(new QuoteCommandInfo { UniqueId = quote.Id }));
            // Each window raised while accepting is answered Yes.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                // The ampersand in the caption marks the button's keyboard mnemonic, so it has to
                // be part of the match.
                Find<Button>(Opened<QuoteForm>(), b => b.Text == "&Accept").PerformClick();
                Settle(TestClient.MainWindow);
            }
            // After accepting, a work order screen is open; its UniqueId leads to the new work
            // order on the server.
            var workOrder = Agent.AccountReceivableService.FindWorkOrder(new FindWorkOrderRequest { WorkOrderId = Opened<WorkOrderForm>().UniqueId }).WorkOrders.Single();
            Assert.Equal(customer.Id, workOrder.CustomerId);
            // The line's description shows that the quote's line was carried into the work order.
            Assert.Equal("Brake pads", Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = workOrder.Id }).LineItems.Single().ProductDescription);
            CloseAll();
        }

        [Fact]
        public void Quote_DuplicatedFromTheQuoteList_OpensItsCopy()
        {
            var quote = SaveQuote(AddCustomer());
            // SearchCommand opens the quote list screen.
            ApplicationManager.Manager<IQuoteManager>().Execute(new SearchCommand());
            var list = Opened<ManageQuoteForm>();
            Dialogs.WaitFor(() => list.QuoteGrid.SelectedQuote != null);   // the list's own first search is done
            // Narrows the list to the saved quote's number before searching again.
            list.FindQuoteControl.QuoteNumber = quote.QuoteNumber;
            Find<Button>(list, b => b.Text == "&Search").PerformClick();
            // Matching on the id means a row left selected by the earlier search cannot pass this
            // wait.
            Dialogs.WaitFor(() => list.QuoteGrid.SelectedQuote != null && list.QuoteGrid.SelectedQuote.Id == quote.Id);
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                // The duplicate confirmation is answered Yes, and the copy opens in its own quote
                // screen.
                Find<Button>(list, b => b.Text == "D&uplicate").PerformClick();
                Settle(TestClient.MainWindow);
            }
            var copy = Agent.AccountReceivableService.FindQuote(new FindQuoteRequest { QuoteId = Opened<QuoteForm>().UniqueId }).Quotes.Single();
            // The copy must be a new quote rather than the original reopened.
            Assert.NotEqual(quote.Id, copy.Id);
            // Comparing arrays checks customer, reference and memo in one assertion against the
            // values SaveQuote entered.
            Assert.Equal(new object[] { quote.CustomerId, "REF-8", "Front brakes" }, new object[] { copy.CustomerId, copy.Reference, copy.Memo });
            CloseAll();
        }

        [Fact]
        public void Quote_AddedForACustomer_IsSaved_ButNotAcceptedWithoutLineItems()
        {
            var customer = AddCustomer();
            var quote = SaveQuote(customer);
            // A newly saved quote is expected to have StatusId 1; the last check below expects the
            // same value after the refused accept.
            Assert.Equal(new object[] { customer.Id, "REF-8", "Front brakes", 1 }, new object[] { quote.CustomerId, quote.Reference, quote.Memo, quote.StatusId });

            ApplicationManager.Manager<IQuoteManager>().Execute(new EditCommand(new QuoteCommandInfo { UniqueId = quote.Id }));
            using (var d = new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                var accept = Find<Button>(Opened<QuoteForm>(), b => b.Text == "&Accept");
                // The Accept button is enabled even with no lines, so the refusal only shows up as
                // a message.
                Assert.True(accept.Enabled);
                accept.PerformClick();
                Settle(TestClient.MainWindow);
                // Every window is answered Yes; the refusal is the second one seen, so the wait is
                // for two.
                Dialogs.WaitFor(() => d.Seen.Count == 2);
                Assert.Contains("Quote cannot be accepted without line item.", d.Seen[1]);
            }
            // The quote's status on the server is unchanged by the refused accept.
            Assert.Equal(1, Agent.AccountReceivableService.FindQuote(new FindQuoteRequest { QuoteId = quote.Id }).Quotes.Single().StatusId);
            CloseAll();
        }

        [Fact]
        public void LineItems_ProductPickedAndTextHeading_AreSavedOnTheQuote()
        {
            var customer = AddCustomer();
            // The product's description includes the customer code, which makes it unique, so the
            // picker row can be found with Single.
            var product = new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>", ProductDescription = "Pad " + customer.CustomerCode, UnitSell = 40m };
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = new[] { product } }).Success);
            ApplicationManager.Manager<IQuoteManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, new QuoteCommandInfo { CustomerId = customer.Id }));
            // The new quote is saved first; the screen is fetched again afterwards, and only it is
            // settled before its line grid is used.
            Opened<QuoteForm>().Save();
            var form = Opened<QuoteForm>();
            Settle(form);
            var lines = (LineItemGrid)form.QuoteControl.LineItemsControl;
            // One handler serves both windows the line grid opens: the product picker has a
            // DataGridView and the text-heading form does not, which is how the handler tells them
            // apart.
            using (new Dialogs(f =>
            {
                var grid = Find<DataGridView>(f, g => true);
                if (grid != null)
                {
                    // The picker loads its products in the background, so the rows must be there
                    // before one is chosen.
                    Dialogs.WaitFor(() => grid.Rows.Count > 0);
                    // Making a cell of the product's row current selects that product; Single
                    // throws if the description appears in no row or in several.
                    grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((ProductItem)r.DataBoundItem).ProductDescription == product.ProductDescription).Cells[0];
                }
                else Find<TextBox>(f, t => t.Multiline).Text = "Front axle";
                ((Qualetec.Windows.Forms.QualetecFormMode)f).Save();
                // Each window is saved and then closed by the handler, so the line is in place
                // before the grid's next step.
                f.Close();
            }))
            {
                lines.Buttons.ButtonAdd.PerformClick();
                // The grid lists the new product line before the heading is added.
                Dialogs.WaitFor(() => lines.LineItems.Any());
                lines.GridResult.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Add Text Heading").PerformClick();
                Dialogs.WaitFor(() => lines.LineItems.Count() == 2);
            }
            var saved = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = form.UniqueId }).LineItems;
            // OrderBy on d != "Front axle" sorts false before true, so the heading comes first
            // whatever order the server returns them in.
            Assert.Equal(new[] { "Front axle", product.ProductDescription }, saved.Select(l => l.ProductDescription).OrderBy(d => d != "Front axle"));
            // The product line takes its unit sell of 40 from the product.
            Assert.Equal(40m, saved.Single(l => l.ProductId == product.Id).UnitSell);
            form.Close();
            Settle(TestClient.MainWindow);
        }

        [Fact]
        public void LineItems_MovedUpOnTheQuote_AreListedInTheirNewOrder_AlsoWhenReopened()
        {
            var quote = SaveQuote(AddCustomer());
            // "Labour" is added before "Brake pads", giving the starting order the move has to
            // reverse.
            foreach (var text in new[] { "Labour", "Brake pads" })
            {
                var line = Line(quote.Id, TordeMex.LineItemType.Quote);
                line.ProductDescription = text;
                Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = new[] { line } }).Success);
            }
            // Closes every screen, opens the quote for editing and waits for both rows; it is
            // called twice, and the second call shows the order as reloaded from the server.
            Func<LineItemGrid> open = () =>
            {
                CloseAll();
                ApplicationManager.Manager<IQuoteManager>().Execute(new EditCommand(new QuoteCommandInfo { UniqueId = quote.Id }));
                var grid = (LineItemGrid)Opened<QuoteForm>().QuoteControl.LineItemsControl;
                Dialogs.WaitFor(() => grid.GridResult.Rows.Count == 2);
                return grid;
            };
            // Joins the line descriptions in grid row order, e.g. "Labour, Brake pads" before the
            // move.
            Func<LineItemGrid, string> shown = g => string.Join(", ", g.GridResult.Rows.Cast<DataGridViewRow>().Select(r => ((LineItem)r.DataBoundItem).ProductDescription));
            var lines = open();
            // Setting CurrentRow to the line's Id selects the "Brake pads" row.
            lines.CurrentRow = lines.LineItems.Single(l => l.ProductDescription == "Brake pads").Id;
            Find<Button>(lines, b => b.Text == "Up").PerformClick();
            Dialogs.WaitFor(() => shown(lines) == "Brake pads, Labour", 10);
            // Reopening the quote shows the same order, so the move was saved.
            Assert.Equal("Brake pads, Labour", shown(open()));
            CloseAll();
        }

        // A new work order's screen, filled in but not yet saved.
        static WorkOrderForm NewWorkOrder(Customer customer)
        {
            ApplicationManager.Manager<IWorkOrderManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, new WorkOrderCommandInfo { CustomerId = customer.Id }));
            var form = Opened<WorkOrderForm>();
            form.WorkOrderControl.PaymentTermId = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.First().Id;
            return form;
        }

        [Fact]
        public void WorkOrder_NotYetSaved_IsSavedByItsLinesAdd_AndTakesTheLine()
        {
            var customer = AddCustomer();
            var form = NewWorkOrder(customer);
            ((LineItemGrid)form.WorkOrderControl.LineItemsControl).Buttons.ButtonAdd.PerformClick();
            // Pressing the line grid's Add on the unsaved work order opens the add-line form.
            var add = Opened<AddLineItemForm>();
            // Custom mode lets a line be entered by description, quantity and price without a
            // product.
            add.AddMode = LineItemMode.Custom;
            add.LineItemControl.ProductDescription = "Wiper blades";
            add.LineItemControl.Quantity = 2;
            add.LineItemControl.UnitSell = 30m;
            add.Save();
            Settle(TestClient.MainWindow);
            // The work order now exists on the server, so saving the line also saved it.
            var workOrder = Agent.AccountReceivableService.FindWorkOrder(new FindWorkOrderRequest { WorkOrderId = Opened<WorkOrderForm>().UniqueId }).WorkOrders.Single();
            Assert.Equal(customer.Id, workOrder.CustomerId);
            Assert.Equal("Wiper blades", Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = workOrder.Id }).LineItems.Single().ProductDescription);
            CloseAll();
        }

        [Fact]
        public void WorkOrder_NotYetSaved_IsSavedByItsAddTextHeading_AndTakesTheHeading()
        {
            var customer = AddCustomer();
            var form = NewWorkOrder(customer);
            ((LineItemGrid)form.WorkOrderControl.LineItemsControl).GridResult.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Add Text Heading").PerformClick();
            // The context menu item opens the text-heading form for the unsaved work order.
            var heading = Opened<TextHeadingForm>();
            heading.TextHeading = "Brakes";
            heading.Save();
            Settle(TestClient.MainWindow);
            // The heading is stored as the work order's only line item, with its text as
            // ProductDescription.
            Assert.Equal("Brakes", Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = Opened<WorkOrderForm>().UniqueId }).LineItems.Single().ProductDescription);
            CloseAll();
        }

        [Fact]
        public void WorkOrder_AddedThroughItsScreen_IsConvertedToAnInvoice()
        {
            var customer = AddCustomer();
            var workOrder = SaveWorkOrder(customer);
            // Customer and reference are as SaveWorkOrder entered them.
            Assert.Equal(new object[] { customer.Id, "WO-9" }, new object[] { workOrder.CustomerId, workOrder.Reference });

            using (var d = new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                var convert = Find<Button>(Opened<WorkOrderForm>(), b => b.Text == "Convert to &invoice");
                convert.PerformClick();
                // The first convert, on a work order with no lines, is refused with one message.
                Dialogs.WaitFor(() => d.Seen.Count == 1);
                Assert.Contains("A work order without line item may not be recorded.", d.Seen[0]);
                // The line is added through the service while the screen stays open, so the second
                // convert sees it.
                Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = new[] { Line(workOrder.Id, TordeMex.LineItemType.WorkOrder) } }).Success);
                convert.PerformClick();
                Settle(TestClient.MainWindow);
            }
            // The conversion leaves an invoice screen open; its UniqueId leads to the invoice on
            // the server.
            var invoice = Agent.AccountReceivableService.FindInvoice(new FindInvoiceRequest { InvoiceId = Opened<Qualetec.Windows.Presentation.Invoice.Forms.InvoiceForm>().UniqueId }).Invoices.Single();
            // The invoice belongs to the same customer and refers back to the work order.
            Assert.Equal(new object[] { customer.Id, workOrder.Id }, new object[] { invoice.CustomerId, invoice.WorkOrderId });
            CloseAll();
        }
        [Fact]
        public void WorkOrder_TechnicianAssignedFromTheEmployeeList_IsUnassigned_AndTheStatusBoardListsTheWorkOrder()
        {
            var customer = AddCustomer();
            var employee = Employee.CreateNew();
            // The customer's unique code doubles as the employee code and last name, so the
            // employee is easy to find and does not clash with other runs.
            employee.EmployeeCode = customer.CustomerCode; employee.FirstName = "Hemi"; employee.LastName = customer.CustomerCode; employee.IsActive = true;
            Assert.True(Agent.AccountReceivableService.AddEmployee(new AddEmployeeRequest { Employees = new[] { employee } }).Success);
            var workOrder = SaveWorkOrder(customer);
            // The work order screen's mechanic control is the technician grid whose Add opens the
            // employee picker.
            var technicians = (TechnicianGrid)Opened<WorkOrderForm>().WorkOrderControl.MechanicControl;
            technicians.Buttons.ButtonAdd.PerformClick();
            var pick = Opened<Qualetec.Windows.Presentation.Employee.Forms.FindEmployeeForm>();
            var employees = pick.EmployeeGrid as Qualetec.Windows.Presentation.Employee.Controls.EmployeeGrid;
            // Waits until the picker's background load lists the new employee before selecting it.
            Dialogs.WaitFor(() => employees.GridResult.Rows.Cast<DataGridViewRow>().Any(r => ((Employee)r.DataBoundItem).Id == employee.Id));
            employees.CurrentRow = employee.Id;
            Dialogs.Button(pick, "&OK").PerformClick();
            // Reads, from the server, the employees whose jobs point at the work order.
            Func<Guid[]> assigned = () => Agent.AccountReceivableService.FindEmployeeJob(new FindEmployeeJobRequest { JobId = workOrder.Id }).EmployeeJobs.Select(j => j.EmployeeId).ToArray();
            // Confirming the picker stores the assignment on the server without saving the work
            // order.
            Assert.Equal(new[] { employee.Id }, assigned());
            Dialogs.WaitFor(() => technicians.GridResult.Rows.Count == 1);

            // The single technician row is selected so Delete acts on it.
            technicians.GridResult.Rows[0].Selected = true;
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                // The delete confirmation is answered Yes.
                technicians.Buttons.ButtonDelete.PerformClick();
                Settle(TestClient.MainWindow);
            }
            // The assignment is gone from the server and, after the wait, from the grid too.
            Assert.Empty(assigned());
            Dialogs.WaitFor(() => technicians.GridResult.Rows.Count == 0);

            // The status board is opened from the ribbon rather than through a manager.
            TestClient.Click(TestClient.RibbonButton("Work Order Status"));
            var board = (WorkOrderStatusGrid)Opened<WorkOrderStatusForm>().WorkOrderGrid;
            // The board lists the work order, found by its number.
            Dialogs.WaitFor(() => board.GridResult.Rows.Cast<DataGridViewRow>().Any(r => ((WorkOrderStatus)r.DataBoundItem).WorkOrderNumber == workOrder.WorkOrderNumber));
            CloseAll();
        }

        [Fact]
        public void WorkOrder_TickedLineOfASupplier_IsRaisedAsItsPurchaseOrder()
        {
            var customer = AddCustomer();
            // The supplier name reuses the customer code without its leading 'S', so it is unique
            // per run.
            var supplier = PurchasingTests.NewSupplier(customer.CustomerCode.Substring(1) + " Parts");
            var workOrder = SaveWorkOrder(customer);
            var line = Line(workOrder.Id, TordeMex.LineItemType.WorkOrder);
            // Giving the line a supplier is what lets it be raised on that supplier's purchase
            // order.
            line.SupplierId = supplier.Id;
            Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = new[] { line } }).Success);
            // The work order is reopened so its screen loads the line that was added through the
            // service.
            CloseAll();
            ApplicationManager.Manager<IWorkOrderManager>().Execute(new EditCommand(new WorkOrderCommandInfo { UniqueId = workOrder.Id }));
            var form = Opened<WorkOrderForm>();
            var lines = (LineItemGrid)form.WorkOrderControl.LineItemsControl;
            Dialogs.WaitFor(() => lines.GridResult.Rows.Count == 1);
            Assert.True(lines.GridResult.Columns["Tick"].Visible);   // the user ticks the line
            // Ticking is done by setting the cell's value, the same way the user's tick would set
            // it.
            lines.GridResult.Rows[0].Cells["Tick"].Value = true;
            // Raising the purchase order opens its screen, whose UniqueId is read next.
            Dialogs.Button(form, "&Purchase order").PerformClick();

            var po = Agent.AccountPayableService.FindPurchaseOrder(new FindPurchaseOrderRequest { PurchaseOrderId = Opened<Qualetec.Windows.Presentation.PurchaseOrder.Forms.PurchaseOrderForm>().UniqueId }).PurchaseOrders.Single();
            // The purchase order goes to the line's supplier and refers back to the work order.
            Assert.Equal(new object[] { supplier.Id, workOrder.Id }, new object[] { po.SupplierId, po.WorkOrderId });
            // The ticked line is copied onto the purchase order.
            Assert.Equal("Brake pads", Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = po.Id }).LineItems.Single().ProductDescription);
            CloseAll();
        }
    }
}
