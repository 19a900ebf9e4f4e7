/*
 * Drives the customer, vehicle, make, note and contact screens of the running client through their
 * managers' commands, then checks over the service proxies that the server holds what each form
 * saved. Most tests start the in-process server, sign in as administrator and seed records through
 * the proxies before TestClient.Show, so the forms open against known data. Open lists the MDI
 * children before a command runs and waits for a new visible child of the wanted type, so a form
 * another test left open is not picked. Records are matched by id or by a unique name, because
 * other tests' rows stay in the database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Customer;
using Qualetec.Windows.View.Vehicle;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>Customers, contacts, vehicles, makes and models, notes and record history.</summary>
    [SettleScreens]
    public class CustomerTests
    {
        /// <summary>
        /// Runs open, then returns the first visible MDI child of type T that was not in the list
        /// taken beforehand. The list must be taken before open runs, or a form the command shows
        /// at once would be treated as an old one.
        /// </summary>
        static T Open<T>(Action open) where T : Form
        {
            var before = TestClient.MainWindow.MdiChildren.ToList();
            open();
            T form = null;
            // The predicate assigns form as it tests it, so the wait both detects the new child
            // and captures it. A child that is not yet visible is passed over until it is shown.
            Dialogs.WaitFor(() => (form = TestClient.MainWindow.MdiChildren.Except(before).OfType<T>().FirstOrDefault(f => f.Visible)) != null);
            return form;
        }

        /// <summary>
        /// Adds a customer through the add form and waits until a name search on the server returns
        /// it. It then checks that the customer search screen selects that same record.
        /// </summary>
        [Fact]
        public void Customer_Added_IsHeldByTheServer_AndFound()
        {
            TestServer.Start();
            TestServer.SignInAdministrator();
            Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest());   // the proxy first used before any form exists
            TestClient.Show();
            var manager = ApplicationManager.Manager<ICustomerManager>();
            // AddCommand with no arguments opens the customer add form. The form is cast to
            // ICustomerView so the fields are set through the view, not through its controls.
            var form = Open<QualetecFormMode>(() => manager.Execute(new AddCommand()));
            var view = (ICustomerView)form;
            view.Customer.CustomerName = "Ana Brook";
            view.Customer.Email = "ana@example.com";
            view.BillingInfo.CreditLimit = 500;
            InvoiceTests.Settle(form);   // saved once its combos have loaded, as a user sees them
            form.CommitButton.PerformClick();
            DorlaBex.Service.Common.DTO.CustomerSummary saved = null;
            // The save does not complete within the click, so the server is polled. A null
            // Customers array counts as no match. SingleOrDefault throws if two customers carry
            // this name, which fails the test rather than picking one of them.
            Dialogs.WaitFor(() =>
            {
                var found = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest { CustomerName = "Ana Brook" });
                return (saved = (found.Customers ?? new DorlaBex.Service.Common.DTO.CustomerSummary[0]).SingleOrDefault()) != null;
            }, 60);
            form.Close();

            // The search screen opens only after the add form is closed, and it is found the same
            // way through Open.
            var find = Open<QualetecSearchForm>(() => manager.Execute(new SearchCommand()));
            Dialogs.WaitFor(() => find.Text.Contains("("));   // the screen's own first search is done, or its rows may join ours
            var found = (IFindCustomerView)find;
            found.SearchCustomer.CustomerName = "Ana Brook";
            Dialogs.Button(find, "&Search").PerformClick();
            // The grid is cast to QualetecGrid to reach its bound rows. Exactly one row plus a
            // selected customer shows that the name search has replaced the screen's first list.
            var rows = ((Qualetec.Windows.Controls.Grid.QualetecGrid)found.CustomerGrid).GridResult.Rows;
            Dialogs.WaitFor(() => rows.Count == 1 && found.CustomerGrid.SelectedCustomer != null);
            // The row the screen selected must be the record the server search returned, compared
            // by id.
            Assert.Equal(saved.Id, found.CustomerGrid.SelectedCustomer.Id);
            Dialogs.RunFor(1);   // the load's last calls to the screen are done before it closes
            find.Close();
        }

        /// <summary>
        /// Seeds two customers and a vehicle that belongs to the first. It then merges the first
        /// customer into the second from the find screen and checks that the first is gone and the
        /// vehicle now belongs to the second.
        /// </summary>
        [Fact]
        public void Customer_MergedThroughTheFindScreen_LeavesOneCustomerWithTheVehicles()
        {
            TestServer.Start();
            TestServer.SignInAdministrator();
            var from = (DorlaBex.Service.Common.DTO.Customer)DorlaBex.Service.Common.DTO.Customer.CreateNew();
            from.CustomerName = "Gus Hale " + from.Id;   // other tests' customers stay in the database
            var to = (DorlaBex.Service.Common.DTO.Customer)DorlaBex.Service.Common.DTO.Customer.CreateNew();
            to.CustomerName = "Gus Hale Ltd";
            // Both customers go in one AddCustomer request. The vehicle below is given no make.
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { from, to } }).Success);
            var vehicle = DorlaBex.Service.Common.DTO.Vehicle.CreateNew();
            vehicle.ClientId = from.Id;
            vehicle.RegistrationNo = "GH789";
            Assert.True(Agent.AccountReceivableService.AddVehicle(new AddVehicleRequest { Vehicles = new[] { vehicle } }).Success);
            // A vehicle without a make is listed too.
            Assert.Contains(Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest { CustomerId = from.Id }).Vehicles, v => v.Id == vehicle.Id);
            TestClient.Show();
            var find = Open<QualetecSearchForm>(() => ApplicationManager.Manager<ICustomerManager>().Execute(new SearchCommand()));
            Dialogs.WaitFor(() => find.Text.Contains("("));
            var view = (IFindCustomerView)find;
            view.SearchCustomer.CustomerName = from.CustomerName;
            Dialogs.Button(find, "&Search").PerformClick();
            var merge = Dialogs.Button(find, "&Merge");
            // Merge acts on the grid's selection, so the wait is for exactly the source customer
            // to be selected with Merge enabled.
            Dialogs.WaitFor(() => view.CustomerGrid.SelectedCustomer != null && view.CustomerGrid.SelectedCustomer.Id == from.Id && merge.Enabled);
            // The handler answers both dialogs that Merge raises. A form that is not a
            // QualetecFormMode is the confirmation and is closed with Yes. The merge form has its
            // target chosen and is then committed.
            using (new Dialogs(f =>
            {
                var mergeForm = f as QualetecFormMode;
                if (mergeForm == null) { Dialogs.Close(f, DialogResult.Yes); return; }   // "Are you sure ...?"
                // Single asserts that the merge form has exactly one combo box. SelectedValue
                // picks the target customer by id.
                Dialogs.All(f).OfType<ComboBox>().Single().SelectedValue = to.Id;
                mergeForm.CommitButton.PerformClick();
                f.Close();   // a merge refused leaves the form open
            }))
                merge.PerformClick();
            // the screen drops the merged customer on a background thread that waits on this one: let it finish before closing
            Dialogs.WaitFor(() => !merge.Enabled);
            // After Merge is disabled, RunFor gives the background removal a further moment before
            // the server is read and the screen closed.
            Dialogs.RunFor(1);
            // An empty Customers array for the source id shows the merge removed it. The vehicle's
            // ClientId shows it moved to the target.
            Assert.Empty(Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerId = from.Id }).Customers);
            Assert.Equal(to.Id, Agent.AccountReceivableService.FindVehicle(new FindVehicleRequest { VehicleId = vehicle.Id }).Vehicles.Single().ClientId);
            find.Close();
        }

        /// <summary>
        /// Seeds a customer and a make, adds a vehicle for the customer through the vehicle form,
        /// and checks its plate and make on the server.
        /// </summary>
        [Fact]
        public void Vehicle_AddedForACustomer_IsHeldByTheServer()
        {
            TestServer.Start();
            TestServer.SignInAdministrator();
            var customer = (DorlaBex.Service.Common.DTO.Customer)DorlaBex.Service.Common.DTO.Customer.CreateNew();
            customer.CustomerName = "Ben Carr";
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            var make = DorlaBex.Service.Common.DTO.VehicleMake.CreateNew();
            make.Make = "Subaru";
            Assert.True(Agent.AccountReceivableService.AddVehicleMake(new AddVehicleMakeRequest { VehicleMakes = new[] { make } }).Success);
            TestClient.Show();
            // OwnerId ties the new vehicle to the seeded customer. The test closes the form itself
            // after the save.
            var info = new VehicleCommandInfo { OwnerId = customer.Id };
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IVehicleManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, info)));
            var view = (IVehicleView)form;
            // MakeId is set again on each poll until the view's Make reports the added make's
            // name, so the id is only accepted once the form can resolve it.
            Dialogs.WaitFor(() => { view.Vehicle.MakeId = make.Id; return view.Make == "Subaru"; });
            view.Vehicle.RegistrationNo = "BC123";
            form.CommitButton.PerformClick();
            DorlaBex.Service.Common.DTO.Vehicle saved = null;
            // The customer was just created, so the first vehicle listed for it is the one this
            // form saved.
            Dialogs.WaitFor(() => (saved = Agent.AccountReceivableService.FindVehicle(new FindVehicleRequest { ClientId = customer.Id }).Vehicles.FirstOrDefault()) != null);
            // Both values are compared as one array, so a failure reports the plate and the make
            // together.
            Assert.Equal(new object[] { "BC123", make.Id }, new object[] { saved.RegistrationNo, saved.MakeId });
            form.Close();
        }

        /// <summary>
        /// Seeds a customer with a vehicle that has a make, picks the vehicle by plate through the
        /// manager's Select, then edits its plate and checks the change on the server.
        /// </summary>
        [Fact]
        public void Vehicle_PickedByPlate_ThenEdited_IsHeldByTheServer()
        {
            TestServer.Start();
            TestServer.SignInAdministrator();
            var customer = (DorlaBex.Service.Common.DTO.Customer)DorlaBex.Service.Common.DTO.Customer.CreateNew();
            customer.CustomerName = "Fay Gray";
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            var vehicle = DorlaBex.Service.Common.DTO.Vehicle.CreateNew();
            vehicle.ClientId = customer.Id;
            vehicle.RegistrationNo = "FG456";
            var make = DorlaBex.Service.Common.DTO.VehicleMake.CreateNew();
            make.Make = "Mazda " + vehicle.Id;   // make names are unique, and other tests add "Mazda"
            Assert.True(Agent.AccountReceivableService.AddVehicleMake(new AddVehicleMakeRequest { VehicleMakes = new[] { make } }).Success);
            vehicle.MakeId = make.Id;   // the vehicle list shows only vehicles with a make
            Assert.True(Agent.AccountReceivableService.AddVehicle(new AddVehicleRequest { Vehicles = new[] { vehicle } }).Success);
            TestClient.Show();
            var manager = ApplicationManager.Manager<IVehicleManager>();
            DorlaBex.Service.Common.DTO.VehicleSummary picked;
            // The handler drives the vehicle find screen that Select shows. It searches by plate,
            // waits for one row with Select enabled, and clicks it, so that Select returns that
            // vehicle's summary.
            using (new Dialogs(f =>
            {
                var find = (IFindVehicleView)f;
                find.SearchVehicle.Plate = "FG456";
                Dialogs.Button(f, "&Search").PerformClick();
                var grid = (Qualetec.Windows.Controls.Grid.QualetecGrid)find.VehicleGrid;
                Dialogs.WaitFor(() => grid.GridResult.Rows.Count == 1 && grid.Buttons.ButtonSelect.Enabled);
                grid.Buttons.ButtonSelect.PerformClick();
            }))
                picked = manager.Select(new SelectCommand<DorlaBex.Service.Common.DTO.VehicleSummary>());
            Assert.Equal(vehicle.Id, picked.Id);

            // The edit form is opened by the picked summary's id. The plate is changed, saved, and
            // polled for on the server.
            var form = Open<QualetecFormMode>(() => manager.Execute(new EditCommand(new VehicleCommandInfo { UniqueId = picked.Id })));
            ((IVehicleView)form).Vehicle.RegistrationNo = "FG457";
            form.CommitButton.PerformClick();
            Dialogs.WaitFor(() => Agent.AccountReceivableService.FindVehicle(new FindVehicleRequest { VehicleId = vehicle.Id }).Vehicles.Single().RegistrationNo == "FG457");
            form.Close();
        }

        /// <summary>
        /// Adds a make through its form and polls the full make list until one carries the entered
        /// name.
        /// </summary>
        [Fact]
        public void Make_AddedThroughTheForm_IsHeldByTheServer()
        {
            TestClient.Show();
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IMakeManager>().Execute(new AddCommand()));
            ((Qualetec.Windows.View.Make.IMakeView)form).VehicleMake.Make = "Lancia";
            form.CommitButton.PerformClick();
            Dialogs.WaitFor(() => Agent.AccountReceivableService.FindVehicleMake(new FindVehicleMakeRequest()).VehicleMakes.Any(m => m.Make == "Lancia"));
            form.Close();
        }

        [Fact]
        public void Note_AddedForACustomer_IsHeldByTheServer()
        {
            TestClient.Show();
            // A new random owner id belongs to no seeded record, so the owner's note list can hold
            // only this note, and FirstOrDefault finds it.
            var owner = Guid.NewGuid();
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<INoteManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, new NoteCommandInfo { OwnerId = owner })));
            var note = ((Qualetec.Windows.View.Note.INoteView)form).Note;
            note.Subject = "Brakes";
            note.Description = "Squeal at low speed";
            form.CommitButton.PerformClick();
            DorlaBex.Service.Common.DTO.Note saved = null;
            // Notes are read through DocumentService, not AccountReceivableService.
            Dialogs.WaitFor(() => (saved = Agent.DocumentService.FindNote(new FindNoteRequest { OwnerId = owner }).Notes.FirstOrDefault()) != null);
            Assert.Equal("Brakes", saved.Subject);
            form.Close();
        }

        /// <summary>
        /// Adds a contact for a seeded customer through the contact form, then checks both the
        /// contact record and the name summary offered to contact drop-downs.
        /// </summary>
        [Fact]
        public void Contact_AddedForACustomer_IsHeldByTheServer()
        {
            TestServer.Start();
            TestServer.SignInAdministrator();
            var customer = (DorlaBex.Service.Common.DTO.Customer)DorlaBex.Service.Common.DTO.Customer.CreateNew();
            customer.CustomerName = "Cal Dunn";
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            TestClient.Show();
            // OwnerType together with OwnerId tells the contact form which kind of record owns the
            // contact.
            var info = new ContactCommandInfo { OwnerId = customer.Id, OwnerType = TordeMex.EntityType.Customer };
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IContactManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, info)));
            var contact = ((Qualetec.Windows.View.Contact.IContactView)form).Contact;
            contact.FirstName = "Dee";
            contact.LastName = "Dunn";
            form.CommitButton.PerformClick();
            Dialogs.WaitFor(() => Agent.AccountReceivableService.FindContact(new FindContactRequest { OwnerId = customer.Id }).Contacts.Any(c => c.FirstName == "Dee" && c.LastName == "Dunn"));
            // The contact drop-downs (quote Contact, supplier Primary contact) list the owner's contacts alone.
            var offered = Agent.AccountReceivableService.FindContactNameSummary(new FindEntitySummaryNameRequest { ParentId = customer.Id }).EntityNames;
            // Assert.Single checks that the owner has exactly one named contact and returns it.
            // The expected description is the first and last name joined by a space.
            Assert.Equal("Dee Dunn", Assert.Single(offered).Description);
            form.Close();
        }

        [Fact]
        public void Contact_AddedForASupplier_IsHeldByTheServer()
        {
            TestServer.Start();
            TestServer.SignInAdministrator();
            // NewSupplier seeds the supplier on the server, and the supplier is then used as the
            // contact's owner.
            var supplier = PurchasingTests.NewSupplier("Dunn Spares");
            TestClient.Show();
            var info = new ContactCommandInfo { OwnerId = supplier.Id, OwnerType = TordeMex.EntityType.Supplier };
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<IContactManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, info)));
            var contact = ((Qualetec.Windows.View.Contact.IContactView)form).Contact;
            contact.FirstName = "Eli";
            contact.LastName = "Dunn";
            // Every dialog raised during the save is closed with OK and kept in Seen. An error box
            // during the save therefore fails the assertion instead of blocking the test.
            using (var refusals = new Dialogs(f => Dialogs.Close(f, DialogResult.OK)))
            {
                form.CommitButton.PerformClick();
                Dialogs.WaitFor(() => Agent.AccountReceivableService.FindContact(new FindContactRequest { OwnerId = supplier.Id }).Contacts.Any(c => c.LastName == "Dunn"));
                Assert.Empty(refusals.Seen);   // the contact's history entry once failed the save for a supplier
            }
            form.Close();
        }

        /// <summary>
        /// Seeds a customer and a vehicle that is added and then deleted. It opens the customer's
        /// edit form, moves to its history tab, and waits for both audit entries to appear.
        /// </summary>
        [Fact]
        public void History_OfACustomer_ShowsItsAuditLog()
        {
            TestServer.Start();
            TestServer.SignInAdministrator();
            var customer = (DorlaBex.Service.Common.DTO.Customer)DorlaBex.Service.Common.DTO.Customer.CreateNew();
            customer.CustomerName = "Eve Ford";
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            var vehicle = DorlaBex.Service.Common.DTO.Vehicle.CreateNew();
            vehicle.ClientId = customer.Id;
            vehicle.RegistrationNo = "EF123";
            Assert.True(Agent.AccountReceivableService.AddVehicle(new AddVehicleRequest { Vehicles = new[] { vehicle } }).Success);
            Assert.True(Agent.AccountReceivableService.DeleteVehicle(new DeleteVehicleRequest { VehicleId = vehicle.Id }).Success);
            TestClient.Show();
            var form = Open<QualetecFormMode>(() => ApplicationManager.Manager<ICustomerManager>().Execute(new EditCommand(new CustomerCommandInfo { UniqueId = customer.Id })));
            // Find with its second argument true also searches nested controls, because the page
            // sits inside a TabControl. Single requires exactly one page with that name.
            var page = (TabPage)form.Controls.Find("tpHistory", true).Single();
            ((TabControl)page.Parent).SelectedTab = page;
            var grid = Dialogs.All(page).OfType<DataGridView>().First();
            // Reads each row's bound item as an AuditLogSummary and compares its Description text.
            Func<string, bool> listed = text => grid.Rows.Cast<DataGridViewRow>().Any(r => ((DorlaBex.Service.Common.DTO.AuditLogSummary)r.DataBoundItem).Description == text);
            // Each expected text joins the entity kind, its name or plate, and the action.
            Dialogs.WaitFor(() => listed("Customer Eve Ford created") && listed("Vehicle EF123 deleted"));
            form.Close();
        }
    }
}
