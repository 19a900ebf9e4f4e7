/*
 * Exercises the invoice screens end to end: invoices and their lines, cash sales made from
 * templates, credit notes, payments received and issued, statements, payment terms and the invoice
 * list's date search. Seeding goes straight through the service proxies. AddCustomer makes a
 * uniquely coded customer on the server's first payment term, and AddInvoice adds an invoice with
 * lines of 100.00 and 2 x 25.00, which is 150.00 before tax. Screens are opened through their
 * managers with Open. Settle waits until every multi-column combo on a screen has finished binding
 * before the test saves or closes it. Results are read back from the server with Find and
 * Invoices, and the dialogs a step raises are answered by the handler given to a Dialogs scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Desktop.Controls.CustomDate;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.CustomerVehicle.Forms;
using Qualetec.Windows.Presentation.Invoice.Controls;
using Qualetec.Windows.Presentation.Invoice.Forms;
using Qualetec.Windows.Presentation.PaymentTerm.Forms;
using Qualetec.Windows.Presentation.IssuePayment.Forms;
using Qualetec.Windows.Presentation.ReceivePayment.Forms;
using Qualetec.Windows.Presentation.Template.Forms;
using Qualetec.Windows.View.Template;
using Xunit;
using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
using InvoiceStatus = TordeMex.InvoiceStatus;

namespace Qualetec.Tests.Client
{
    /// <summary>Invoices, cash sales, credit notes, linking, statements and customer payments.</summary>
    [SettleScreens]
    public class InvoiceTests
    {
        /// <summary>
        /// Reflects the private _binding flag of QualetecMultiColumnComboBox so Settle can read it,
        /// which ties Settle to that field's name.
        /// </summary>
        static readonly FieldInfo Binding = typeof(QualetecMultiColumnComboBox).GetField("_binding", BindingFlags.Instance | BindingFlags.NonPublic);

        // Lets the screen's background loads (contact lists) end, so none calls the UI thread after the test.
        internal static void Settle(Control form)
        {
            // All over an empty sequence is true, so a form with no such combos settles at once.
            // Each flag is read as a bool.
            Dialogs.WaitFor(() => Dialogs.All(form).OfType<QualetecMultiColumnComboBox>().All(b => !(bool)Binding.GetValue(b)));
        }

        /// <summary>
        /// Finds the button by its caption, ampersand included, and clicks it.
        /// </summary>
        internal static void Press(Control form, string text)
        {
            Dialogs.Button(form, text).PerformClick();
        }

        /// <summary>
        /// Runs the command on the manager of type TManager and takes the last T among the MDI
        /// children, then settles it. A command that opens no form of type T would return one that
        /// was already open.
        /// </summary>
        internal static T Open<T, TManager>(Command command) where T : Form where TManager : IWindowManager
        {
            ApplicationManager.Manager<TManager>().Execute(command);
            var form = TestClient.MainWindow.MdiChildren.OfType<T>().Last();
            Settle(form);
            return form;
        }

        internal static Customer AddCustomer()
        {
            Agent.AbortServices();   // fresh proxies: under Mono a timed-out call leaves its proxy's channel factory disposed
            TestClient.Show();
            var customer = (Customer)Customer.CreateNew();
            // The code is "I" followed by eight hex digits of a new Guid. This keeps each customer
            // distinct across tests, together with the names and plates built from the code.
            customer.CustomerCode = "I" + Guid.NewGuid().ToString("N").Substring(0, 8);
            customer.CustomerName = "Invoice Motors " + customer.CustomerCode;
            // The customer takes the first payment term the server lists. AddInvoice falls back to
            // that term when none is given.
            customer.PaymentTermId = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.First().Id;
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            // Returns the customer as the server stored it, not the object that was sent.
            return Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerId = customer.Id }).Customers.Single();
        }

        // An invoice with two lines (100.00 and 2 x 25.00 before tax), as its screen's line item dialog leaves it.
        static Invoice AddInvoice(Customer customer, DateTime? date = null, Guid? termId = null)
        {
            var invoice = Invoice.CreateNew(TordeMex.InvoiceType.Invoice);
            // This placeholder number is sent to the server, and the first test checks that the
            // stored invoice no longer carries it.
            invoice.InvoiceNumber = "<<Generated>>";
            invoice.CustomerId = invoice.InvoiceTo = customer.Id;
            invoice.InvoiceDate = date ?? DateTime.Today;
            invoice.DueDate = invoice.InvoiceDate.AddDays(7);
            invoice.PaymentTermId = termId ?? customer.PaymentTermId.Value;
            Assert.True(Agent.AccountReceivableService.AddInvoice(new AddInvoiceRequest { Invoice = invoice }).Success);
            // The quantity selects each line: 1 gives a Service line at 100, and 2 gives a Wiper
            // blade line at 25 each.
            var lines = new[] { 1m, 2m }.Select(quantity =>
            {
                var line = LineItem.CreateNew();
                // ActionId links each line to the invoice that was just added.
                line.ActionId = invoice.Id;
                line.LineItemType = (int)TordeMex.LineItemType.Invoice;
                line.LineItemSubType = (int)TordeMex.LineItemSubType.Custom;
                line.ProductDescription = quantity == 1 ? "Service" : "Wiper blade";
                line.Quantity = quantity;
                line.UnitSell = quantity == 1 ? 100m : 25m;
                line.TaxType = (int)TordeMex.TaxType.Taxable;
                return line;
            }).ToArray();
            Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = lines }).Success);
            // The invoice is read back after its lines are added, so the stored values that are
            // returned include them.
            return Find(invoice.Id);
        }

        static Invoice Find(Guid invoiceId)
        {
            return Agent.AccountReceivableService.FindInvoice(new FindInvoiceRequest { InvoiceId = invoiceId }).Invoices.Single();
        }

        static Invoice[] Invoices(Guid customerId)
        {
            // Takes the customer's invoice ids from the summary search, then fetches the full
            // invoices in one call. With no ids it returns an empty array instead of calling
            // FindInvoice.
            var ids = Agent.AccountReceivableService.FindInvoiceSummary(new FindInvoiceSummaryRequest { CustomerId = customerId }).Invoices.Select(i => i.Id).ToArray();
            return ids.Length == 0 ? new Invoice[0] : Agent.AccountReceivableService.FindInvoice(new FindInvoiceRequest { InvoiceIds = ids }).Invoices;
        }

        static decimal Total(Invoice invoice)
        {
            // This tax-inclusive amount is what a payment pays, what a credit note negates, and
            // what the statement shows as owed.
            return invoice.Subtotal + invoice.TaxTotal;
        }

        /// <summary>
        /// Saves an add form with a reference and a memo, then checks that the server stored them
        /// against the customer with a number other than the placeholder.
        /// </summary>
        [Fact]
        public void Invoice_AddedThroughItsScreen_IsStoredForTheCustomer()
        {
            var customer = AddCustomer();
            // Every dialog raised in this scope is answered No.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.No)))
            {
                var form = Open<InvoiceForm, IInvoiceManager>(new AddCommand(SavingType.Normal, FormModal.Normal, new InvoiceCommandInfo { CustomerId = customer.Id }));
                form.InvoiceControl.Reference = "Brake pads";
                form.InvoiceControl.Memo = "Front and rear";
                form.Save();
                // Polls until an invoice for the customer appears on the server.
                Dialogs.WaitFor(() => Invoices(customer.Id).Any());
                form.Close();
            }
            var invoice = Invoices(customer.Id).Single();
            Assert.Equal(new object[] { customer.Id, "Brake pads", "Front and rear", (int)TordeMex.InvoiceType.Invoice }, new object[] { invoice.InvoiceTo, invoice.Reference, invoice.Memo, invoice.InvoiceType });
            Assert.NotEqual("<<Generated>>", invoice.InvoiceNumber);
        }

        [Fact]
        public void Invoice_StartedFromACustomer_TakesTwoLinesWithoutClosing_AndClosesOnSave()
        {
            var customer = AddCustomer();
            // The description is unique to this customer, so the picker row can be found by it.
            // The product sells at 40.00.
            var product = new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>", ProductDescription = "Filter " + customer.CustomerCode, UnitSell = 40m };
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = new[] { product } }).Success);
            // as the customer list's New invoice opens it: the user's Save closes it, the save before a first line does not
            ApplicationManager.Manager<IInvoiceManager>().Execute(new AddCommand(SavingType.SaveAndClose, FormModal.Modeless,
                new InvoiceCommandInfo { AllowEditCustomer = false, CustomerId = customer.Id }));
            // The handler is the product picker. It waits for rows, selects this product, saves,
            // and closes the picker, which adds one line to the invoice.
            using (new Dialogs(f =>
            {
                var grid = Dialogs.All(f).OfType<DataGridView>().First();
                Dialogs.WaitFor(() => grid.Rows.Count > 0);
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((ProductItem)r.DataBoundItem).ProductDescription == product.ProductDescription).Cells[0];
                ((Qualetec.Windows.Forms.QualetecFormMode)f).Save();
                f.Close();
            }))
            {
                // Each pass clicks Add, which opens the picker, and then waits for the invoice to
                // hold count lines. The first pass therefore also shows the invoice was saved so
                // it could take a line.
                for (var count = 1; count <= 2; count++)
                {
                    // The form is modeless, so it is looked up among all open forms, and looked up
                    // again on each pass.
                    var form = System.Windows.Forms.Application.OpenForms.OfType<InvoiceForm>().Single(f => f.Visible);
                    Settle(form);
                    ((Qualetec.Windows.Desktop.Controls.LineItem.LineItemGrid)form.InvoiceControl.LineItemsControl).Buttons.ButtonAdd.PerformClick();
                    Dialogs.WaitFor(() => Invoices(customer.Id).Any(i => Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = i.Id }).LineItems.Length == count));
                }
            }
            var open = System.Windows.Forms.Application.OpenForms.OfType<InvoiceForm>().Single(f => f.Visible);
            // The form stays open in Edit mode after the saves that the line additions made.
            Assert.Equal(FormMode.Edit, open.FormMode);
            // Two lines of the 40.00 product give 80.00.
            Assert.Equal(80m, Invoices(customer.Id).Single().Subtotal);
            Settle(open);
            open.Save();
            // Save on a form opened with SaveAndClose disposes it, which this wait detects.
            Dialogs.WaitFor(() => open.IsDisposed);
        }

        [Fact]
        public void InvoiceLine_OfAPickedProduct_CarriesTheProductsSupplier_OrNone()
        {
            var customer = AddCustomer();
            PurchasingTests.NewSupplier("Parts Co");
            var supplier = PurchasingTests.NewSupplier("Zed Motors");
            // Two products: the first has the second seeded supplier as its default, the second
            // has no supplier. The descriptions carry the customer code so each row is unique.
            var products = new Guid?[] { supplier.Id, null }.Select(id => new ProductInventoryItem { Id = Guid.NewGuid(), ProductType = (int)TordeMex.ProductType.Inventory, ProductCode = "<<Generated>>",
                ProductDescription = (id.HasValue ? "Brake pad " : "Oil filter ") + customer.CustomerCode, UnitSell = 40m, DefaultSupplierId = id }).ToArray();
            Assert.True(Agent.ProductService.AddProductInventoryItem(new AddProductInventoryItemRequest { Products = products }).Success);
            var invoice = AddInvoice(customer);
            var form = Open<InvoiceForm, IInvoiceManager>(new EditCommand(new InvoiceCommandInfo { UniqueId = invoice.Id }));
            using (new Dialogs(f =>
            {
                var grid = Dialogs.All(f).OfType<DataGridView>().First();
                Dialogs.WaitFor(() => grid.Rows.Count > 0);
                // pick moves the picker grid's current cell to the row bound to the given product.
                Action<ProductItem> pick = product => grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((ProductItem)r.DataBoundItem).Id == product.Id).Cells[0];
                pick(products[0]);   // looked at first, then the product with no supplier is saved
                pick(products[1]);
                ((Qualetec.Windows.Forms.QualetecFormMode)f).Save();
                // The second save adds the product that has a supplier, after the first save
                // stored the one without.
                pick(products[0]);
                ((Qualetec.Windows.Forms.QualetecFormMode)f).Save();
                f.Close();
            }))
                ((Qualetec.Windows.Desktop.Controls.LineItem.LineItemGrid)form.InvoiceControl.LineItemsControl).Buttons.ButtonAdd.PerformClick();
            var lines = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = invoice.Id }).LineItems;
            // Each product's line is looked up in product order. The first must carry the supplier
            // and the second null.
            Assert.Equal(new Guid?[] { supplier.Id, null }, products.Select(p => lines.Single(l => l.ProductId == p.Id).SupplierId));
            Settle(form);
            form.Close();
        }

        [Fact]
        public void ReceivePayment_ForAnInvoice_PaysIt_AndACreditNoteIsRefunded()
        {
            var customer = AddCustomer();
            var invoice = AddInvoice(customer);
            // Issued-payment forms are saved, and every other dialog is answered No.
            using (new Dialogs(f =>
            {
                if (f is IssuePaymentForm)
                    ((IssuePaymentForm)f).Save();
                else
                    Dialogs.Close(f, DialogResult.No);
            }))
            {
                // Amount is the invoice's total and TransactionId is the invoice, so the payment
                // screen selects exactly that one invoice.
                var form = Open<ReceivePaymentForm, IReceivePaymentManager>(new AddCommand(SavingType.Normal, FormModal.Normal,
                    new PaymentCommandInfo { EntityId = customer.Id, Amount = Total(invoice), TransactionId = invoice.Id }));
                Dialogs.WaitFor(() => form.PaymentControl.InvoiceDueGrid.SelectedInvoices.Length == 1);
                form.PaymentControl.Reference = "Cheque 1001";
                form.Save();
                Dialogs.WaitFor(() => Find(invoice.Id).StatusId == (int)InvoiceStatus.Paid);
                form.Close();
                // The paid amount equals the full tax-inclusive total.
                Assert.Equal(Total(invoice), Find(invoice.Id).PaidAmount);

                var edit = Open<InvoiceForm, IInvoiceManager>(new EditCommand(new InvoiceCommandInfo { UniqueId = invoice.Id }));
                // a line change on the paid invoice leaves its lines closed to edit and delete
                var grid = (Qualetec.Windows.Desktop.Controls.LineItem.LineItemGrid)edit.InvoiceControl.LineItemsControl;
                Dialogs.WaitFor(() => grid.GridResult.Rows.Count == 2);
                // The first RunFor lets the grid's load finish. The event is then published with
                // the server's own lines, and the second RunFor lets the grid handle it.
                Dialogs.RunFor(1);
                ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Publish(new RecordChangedEventArgs<LineItem>(
                    Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = invoice.Id }).LineItems, RecordState.Modified));
                Dialogs.RunFor(1);
                Assert.False(grid.AllowEdit || grid.AllowDelete);
                // Credit note makes a second invoice for the customer whose total is the negative
                // of the paid invoice's total.
                Press(edit, "&Credit note");
                var credit = Invoices(customer.Id).Single(i => i.Id != invoice.Id);
                Assert.Equal(-Total(invoice), Total(credit));
                // The credit note opens as the last InvoiceForm child. Issue payment refunds it
                // through the IssuePaymentForm that the handler saves.
                var creditForm = TestClient.MainWindow.MdiChildren.OfType<InvoiceForm>().Last();
                Settle(creditForm);
                Press(creditForm, "&Issue payment");
                Dialogs.WaitFor(() => Find(credit.Id).StatusId == (int)InvoiceStatus.Paid);
                Settle(creditForm);
                creditForm.Close();
                edit.Close();
            }
        }

        /// <summary>
        /// Receive payment on the edit form opens the payment screen, which the handler saves once
        /// it has selected the invoice. The edit form then shows Paid in its title and disables the
        /// button.
        /// </summary>
        [Fact]
        public void ReceivePayment_FromAnOpenInvoice_BringsThatInvoiceToItsNewStatus()
        {
            var invoice = AddInvoice(AddCustomer());
            var edit = Open<InvoiceForm, IInvoiceManager>(new EditCommand(new InvoiceCommandInfo { UniqueId = invoice.Id }));
            using (new Dialogs(f =>
            {
                var payment = (ReceivePaymentForm)f;
                Dialogs.WaitFor(() => payment.PaymentControl.InvoiceDueGrid.SelectedInvoices.Length == 1);
                payment.Save();
            }))
                Press(edit, "&Receive payment");
            Dialogs.WaitFor(() => edit.Text.EndsWith("-- Paid"));
            Assert.False(Dialogs.Button(edit, "&Receive payment").Enabled);
            Settle(edit);
            edit.Close();
        }

        [Fact]
        public void CashSale_MadeFromATemplate_IsLinkedToACustomerAndVehicle()
        {
            var customer = AddCustomer();
            var vehicle = Vehicle.CreateNew();
            vehicle.ClientId = customer.Id;
            // The plate takes the four characters of the customer code that follow its "I", so it
            // differs per test.
            vehicle.RegistrationNo = "CS" + customer.CustomerCode.Substring(1, 4);
            Assert.True(Agent.AccountReceivableService.AddVehicle(new AddVehicleRequest { Vehicles = new[] { vehicle }, Make = "Toyota", Model = "Corolla" }).Success);
            var template = InvoiceTemplate.CreateNew();
            template.Description = "Puncture " + customer.CustomerCode;
            Assert.True(Agent.AccountReceivableService.AddInvoiceTemplate(new AddInvoiceTemplateRequest { InvoiceTemplate = template }).Success);
            var line = LineItem.CreateNew();
            line.ActionId = template.Id;
            line.LineItemType = (int)TordeMex.LineItemType.InvoiceTemplate;
            line.LineItemSubType = (int)TordeMex.LineItemSubType.Custom;
            line.ProductDescription = "Puncture repair";
            line.Quantity = 1;
            line.UnitSell = 30m;
            line.TaxType = (int)TordeMex.TaxType.Taxable;
            Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = new[] { line } }).Success);
            // On the customer-vehicle screen the handler sets the customer and vehicle and
            // commits. Any other dialog gets Yes only when its title is "Link to customer", and No
            // otherwise.
            using (new Dialogs(f =>
            {
                var pick = f as CustomerVehicleForm;
                if (pick == null)
                    Dialogs.Close(f, f.Text == "Link to customer" ? DialogResult.Yes : DialogResult.No);
                else
                {
                    pick.CustomerVehicle.CustomerId = customer.Id;
                    pick.CustomerVehicle.VehicleId = vehicle.Id;
                    pick.NotifyCommit();
                }
            }))
            {
                var templates = Open<ManageTemplateForm, ITemplateManager>(new SearchCommand());
                templates.SelectedTab = TemplateTab.Invoice;
                var grid = templates.InvoiceTemplateGrid;
                // CurrentRow is set on every poll until the grid reports the template as selected.
                Dialogs.WaitFor(() => { grid.CurrentRow = template.Id; return grid.SelectedInvoiceTemplate != null && grid.SelectedInvoiceTemplate.Id == template.Id; });
                Press(templates, "Create &cash invoice");
                var form = TestClient.MainWindow.MdiChildren.OfType<CashInvoiceForm>().Last();
                Settle(form);
                var invoice = Find(form.UniqueId);
                // A cash invoice starts on the session's cash sales customer, with the template's
                // single 30.00 line as its subtotal.
                Assert.Equal(new object[] { ApplicationSession.CashSalesCustomerId, 30m }, new object[] { invoice.CustomerId, invoice.Subtotal });

                Press(form, "&Link to customer");
                // Linking moves the invoice to the chosen customer. The vehicle link is checked
                // after the forms are closed.
                Dialogs.WaitFor(() => Find(invoice.Id).CustomerId == customer.Id);
                Settle(form);
                form.Close();
                templates.Close();
                Assert.Equal((Guid?)vehicle.Id, Find(invoice.Id).VehicleId);
            }
        }

        [Fact]
        public void Statement_OfACustomer_ListsWhatTheCustomerOwes()
        {
            var customer = AddCustomer();
            var invoice = AddInvoice(customer);
            // The statement is searched for one customer, and its data source is read as
            // FinanceSummary rows.
            var form = Open<InvoiceStatementForm, IInvoiceStatementManager>(new SearchCommand());
            form.CustomerId = customer.Id;
            Press(form, "&Search");
            var rows = (FinanceSummary[])form.DataSource;
            Assert.Equal(customer.Id, rows.Single().EntityId);
            var row = rows.Single();
            // The whole total must sit in the first balance level, and the other four levels must
            // add up to zero.
            Assert.Equal(new[] { Total(invoice), 0m }, new[] { row.BalanceDueLevel1, row.BalanceDueLevel2 + row.BalanceDueLevel3 + row.BalanceDueLevel4 + row.BalanceDueLevel5 });
            // The total is formatted with N2, two decimals with group separators, and must appear
            // in the form's text.
            Assert.Contains(Total(invoice).ToString("N2"), Dialogs.TextOf(form));
            form.Close();
        }

        [Fact]
        public void Invoice_SavedWithATermOtherThanTheCustomersDefault_ReopensWithItsOwnTerm()
        {
            // Uses a customer that is not first in the lists, so a term or customer the screen
            // leaves on its first entry would be visible.
            var customer = CustomerNotFirstInTheLists();
            var term = PaymentTerm.CreateNew();
            term.PaymentTermName = "Net 7 " + customer.CustomerCode;
            term.DaysDue = 7;
            Assert.True(Agent.AccountReceivableService.AddPaymentTerm(new AddPaymentTermRequest { PaymentTerm = term }).Success);
            // The term passed here replaces the customer's default for this invoice.
            var invoice = AddInvoice(customer, null, term.Id);
            var form = Open<InvoiceForm, IInvoiceManager>(new EditCommand(new InvoiceCommandInfo { UniqueId = invoice.Id }));
            // Waiting for InvoiceTo makes sure the form has loaded the invoice before its term is
            // read.
            Dialogs.WaitFor(() => form.InvoiceControl.InvoiceTo == customer.Id);
            Assert.Equal(term.Id, form.InvoiceControl.PaymentTermId);
            form.Close();
        }

        [Fact]
        public void NewInvoice_ACustomerChosenThatIsNotFirstInTheList_BecomesItsInvoiceTo()
        {
            var customer = CustomerNotFirstInTheLists();
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.No)))
            {
                var form = Open<InvoiceForm, IInvoiceManager>(new AddCommand(SavingType.Normal, FormModal.Normal, new InvoiceCommandInfo()));
                // Setting CustomerId on the control must also set InvoiceTo.
                form.InvoiceControl.CustomerId = customer.Id;
                Assert.Equal(customer.Id, form.InvoiceControl.InvoiceTo);
                Settle(form);
                form.Close();
            }
        }

        [Fact]
        public void NewInvoice_PaymentTermDropDown_ShowsATermWithNoDescriptionByItsName()
        {
            TestClient.Show();
            var term = PaymentTerm.CreateNew();
            term.PaymentTermName = "Net 5 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Assert.True(Agent.AccountReceivableService.AddPaymentTerm(new AddPaymentTermRequest { PaymentTerm = term }).Success);
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.No)))
            {
                var form = Open<InvoiceForm, IInvoiceManager>(new AddCommand(SavingType.Normal, FormModal.Normal, new InvoiceCommandInfo()));
                form.InvoiceControl.PaymentTermId = term.Id;
                // Finds the one combo whose value is the term's id and reads the text it shows for
                // the selected item.
                var box = Dialogs.All(form).OfType<ComboBox>().Single(b => term.Id.Equals(b.SelectedValue));
                Assert.Equal(term.PaymentTermName, box.GetItemText(box.SelectedItem));
                form.Close();
            }
        }

        // A customer that the drop-downs do not show first, so that a screen left on its first entry is seen.
        static Customer CustomerNotFirstInTheLists()
        {
            // Two fresh customers are added. At most one of them can be first in the summary list,
            // so the other one, or the first when neither is, is returned.
            var customers = new[] { AddCustomer(), AddCustomer() };
            var first = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest()).Customers.First().Id;
            return customers.First(c => c.Id != first);
        }

        [Fact]
        public void ManageInvoices_DatePeriods_ListOnlyTheInvoicesOfThatDayOrAfterIt()
        {
            var customer = AddCustomer();
            // One invoice is nine days old and one is dated today. With the calendar start set to
            // the older date, Day must list only the older invoice and After only today's.
            var earlier = AddInvoice(customer, DateTime.Now.AddDays(-9));
            var later = AddInvoice(customer, DateTime.Now);
            var form = Open<ManageInvoiceForm, IInvoiceManager>(new SearchCommand());
            // The rows collection is taken once and read again on every wait, since searches
            // refill it.
            var rows = Dialogs.All(form).OfType<InvoiceGrid>().Single().GridResult.Rows;
            Dialogs.WaitFor(() => rows.Count > 0);   // the list's own first search is done
            form.FindInvoiceControl.CustomerName = customer.CustomerName;
            var date = Dialogs.All(form).OfType<DateWidget>().Single();
            date.DateTypeFilter = (int)TordeMex.InvoiceFilterDate.InvoiceDate;
            foreach (var period in new[] { TordeMex.DatePeriod.Day, TordeMex.DatePeriod.After })
            {
                date.DatePeriod = (int)period;
                date.StartDate = earlier.InvoiceDate.Date;   // a day picked on the calendar
                Press(form, "&Search");
                var listed = period == TordeMex.DatePeriod.Day ? earlier.Id : later.Id;
                Dialogs.WaitFor(() => rows.Count == 1 && ((InvoiceSummary)rows[0].DataBoundItem).Id == listed);
            }
            form.Close();
        }

        /// <summary>
        /// With a date type chosen but no period, pressing Search raises no Search event.
        /// </summary>
        [Fact]
        public void ManageInvoices_ADateTypeWithNoPeriod_IsNotSearched()
        {
            TestClient.Show();
            var form = Open<ManageInvoiceForm, IInvoiceManager>(new SearchCommand());
            var searched = 0;
            form.FindInvoiceControl.Search += (s, e) => searched++;
            Dialogs.All(form).OfType<DateWidget>().Single().DateTypeFilter = (int)TordeMex.InvoiceFilterDate.InvoiceDate;
            Press(form, "&Search");
            Assert.Equal(0, searched);
            form.Close();
        }

        [Fact]
        public void PaymentTermWithNoName_AndInvoiceWithNoCustomer_AreNotSaved()
        {
            AddCustomer();
            Func<int> terms = () => Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.Length;
            var termCount = terms();
            var term = Open<PaymentTermForm, IPaymentTermManager>(new AddCommand());
            // A term that has days but no name is refused, so the server's count stays the same.
            // Closing the form then raises a dialog, which is answered No.
            term.PaymentTerm.DueDays = 7;
            term.Save();
            Assert.Equal(termCount, terms());
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.No)))
                term.Close();

            var count = Agent.AccountReceivableService.FindInvoiceSummary(new FindInvoiceSummaryRequest()).TotalRows;
            var form = Open<InvoiceForm, IInvoiceManager>(new AddCommand(SavingType.Normal, FormModal.Normal, new InvoiceCommandInfo()));
            // With no customer the save adds nothing, which the TotalRows counts taken before and
            // after show.
            form.InvoiceControl.CustomerId = Guid.Empty;
            form.Save();
            Settle(form);
            Assert.Equal(count, Agent.AccountReceivableService.FindInvoiceSummary(new FindInvoiceSummaryRequest()).TotalRows);
            form.Close();
        }
    }
}
