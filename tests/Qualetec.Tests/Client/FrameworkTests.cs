/*
 * Tests pieces of the client framework directly, without driving the main window: a mode
 * presenter's validate-then-save cycle, a search presenter's list synchronisation, observer
 * publish and subscribe, privilege checks and record locks in a manager's commands, and the
 * session store's server list on disk. A small location form, holder, builder, manager and
 * presenters are built here from the framework's base classes, so each piece runs against the real
 * proxies or repositories. RackManager is one shared instance, so its FormsBuilt count and its
 * open forms carry over between tests, and the tests compare counts before and after a step rather
 * than from zero.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Validator;
using Xunit;
using Privilege = TordeMex.Privilege;
using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
using Qualetec.Windows.Common.Database;

namespace Qualetec.Tests.Client
{
    /// <summary>The client framework of 011/012/040: mode and search presenters, the observer, commands and the local session store.</summary>
    [SettleScreens]
    public class FrameworkTests
    {
        // A location form's presenter as a real add presenter is written: it takes the name from the form and adds it on the server.
        class LocationPresenter : ModePresenter<QualetecFormMode>
        {
            /// <summary>
            /// Filled in by ProcessDataTobeSaved and read by Execute. It stays null when validation
            /// stops a save before the data step, as the first save in
            /// ModePresenter_SavesValidData_AndRefusesInvalidData asserts.
            /// </summary>
            public Location Location;
            public LocationPresenter(QualetecFormMode view) : base(view) { }

            /// <summary>
            /// Builds a fresh location on every save, taking its name from the form's txtName box.
            /// The id comes from CeateNew.
            /// </summary>
            protected override void ProcessDataTobeSaved()
            {
                Location = Location.CeateNew();
                Location.LocationName = View.Controls["txtName"].Text;
            }

            protected override bool Execute()
            {
                // Returns the Success flag of the service's add call for the one location.
                return Agent.ProductService.AddLocation(new AddLocationRequest { Locations = new[] { Location } }).Success;
            }
        }

        /// <summary>
        /// Builds a mode form with a single txtName box. A required-field validator is pointed at
        /// the box and not kept in a variable. An empty name then fails validation, which the
        /// presenter test relies on.
        /// </summary>
        static QualetecFormMode LocationForm()
        {
            var form = new QualetecFormMode();
            var name = new TextBox { Name = "txtName" };
            form.Controls.Add(name);
            new RequiredFieldValidator { ControlToValidate = name };
            return form;
        }

        /// <summary>
        /// Allows add and edit only when the base check passes and the session holds Supplier_Add
        /// or Supplier_Modify respectively. FormName shows up in the edit form's title, which the
        /// lock test checks as "Edit Location".
        /// </summary>
        class LocationHolder : FormHolder
        {
            public LocationHolder() : base(Guid.NewGuid()) { FormName = "Location"; }
            public override bool IsOkToShowAddForm() { return base.IsOkToShowAddForm() && ApplicationSession.UserHasPrivilege(Privilege.Supplier_Add); }
            public override bool IsOkToShowEditForm(Guid key) { return base.IsOkToShowEditForm(key) && ApplicationSession.UserHasPrivilege(Privilege.Supplier_Modify); }
        }

        class LocationFormBuilder : FormBuilder
        {
            public LocationFormBuilder(IFormInformation formInfo) : base(formInfo) { }
            protected override QualetecForm CreateForm() { return LocationForm(); }
        }

        class RackManager : AutoManager
        {
            /// <summary>
            /// The private constructor means this is the only manager, so every test shares it.
            /// </summary>
            public static readonly RackManager Instance = new RackManager();
            /// <summary>
            /// Counts the form builders created, so a test can tell whether a command got as far as
            /// building a form.
            /// </summary>
            public int FormsBuilt;
            RackManager() : base(new LocationHolder()) { }

            protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
            {
                FormsBuilt++;
                return new LocationFormBuilder(formInfo);
            }

            /// <summary>
            /// Both presenters wrap the form that the command's builder has already made.
            /// </summary>
            public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo) { return new LocationPresenter((QualetecFormMode)command.FormBuilder.Form); }
            public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo) { return new LocationPresenter((QualetecFormMode)command.FormBuilder.Form); }
        }

        class LocationSearchPresenter : SearchPresenter<QualetecSearchForm>
        {
            public LocationSearchPresenter(QualetecSearchForm view) : base(view) { }
        }

        // Under Mono a proxy first used while WinForms' synchronisation context is current on this thread
        // never gets the in-process server's reply, so the proxies are first used before any form exists.
        static void SignIn()
        {
            TestServer.SignInAdministrator();
            // These calls first use the product and company proxies. Their results are discarded.
            ServerLocations(Guid.Empty);
            Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());
        }

        static Location[] ServerLocations(Guid id)
        {
            // A null Locations array is turned into an empty one, so callers can apply LINQ to it.
            return Agent.ProductService.FindLocation(new FindLocationRequest { LocationId = id }).Locations ?? new Location[0];
        }

        static bool Locked(Guid id)
        {
            // Reads the lock table through the repository directly rather than through a service.
            return Repositories.Lock.Find().Any(l => l.LockId == id);
        }

        /// <summary>
        /// The first save, with an empty name, is refused by the required validator: Executed does
        /// not fire and no Location is built. The second save fires Executed once and adds the
        /// named location on the server.
        /// </summary>
        [Fact]
        public void ModePresenter_SavesValidData_AndRefusesInvalidData()
        {
            SignIn();
            using (var form = LocationForm())
            using (var presenter = new LocationPresenter(form))
            {
                int saved = 0;
                presenter.Executed += id => saved++;
                presenter.PreparePresenter();

                form.Save();
                Assert.Equal(0, saved);
                Assert.Null(presenter.Location);

                form.Controls["txtName"].Text = "Yard rack";
                form.Save();
                Assert.Equal(1, saved);
                Assert.Equal("Yard rack", ServerLocations(presenter.Location.Id).Single(l => l.Id == presenter.Location.Id).LocationName);
            }
        }

        /// <summary>
        /// SyncrhonizeList matches records by Id. Added appends them, Modified copies the new
        /// values into the object already in the list, and Deleted removes the matching entry.
        /// </summary>
        [Fact]
        public void SearchPresenter_SynchronisesList_WithAddedModifiedAndDeletedRecords()
        {
            using (var view = new QualetecSearchForm())
            using (var grid = new QualetecDataGridView())
            using (var presenter = new LocationSearchPresenter(view))
            {
                var list = new AsyncBindingList<Location>(grid);
                Location a = Location.CeateNew(), b = Location.CeateNew();
                a.LocationName = "A";
                b.LocationName = "B";

                presenter.SyncrhonizeList(list, new[] { a, b }, RecordState.Added);
                Assert.Equal(new[] { "A", "B" }, list.Select(l => l.LocationName));

                // changed is a separate object that carries a's id. The list keeps a itself and a
                // takes the new name.
                var changed = new Location { Id = a.Id, LocationName = "A2" };
                presenter.SyncrhonizeList(list, new[] { changed }, RecordState.Modified);
                Assert.Equal(2, list.Count);
                Assert.Same(a, list[0]);
                Assert.Equal("A2", a.LocationName);

                // A record that carries only b's id is enough to remove b.
                presenter.SyncrhonizeList(list, new[] { new Location { Id = b.Id } }, RecordState.Deleted);
                Assert.Equal(new[] { a }, list);
            }
        }

        /// <summary>
        /// GetEvent returns one shared event per event type. A subscriber only receives
        /// publications of its own type, and nothing after it unsubscribes.
        /// </summary>
        [Fact]
        public void Observer_DeliversPublishedRecords_UntilUnsubscribed()
        {
            var received = new System.Collections.Generic.List<RecordChangedEventArgs<Location>>();
            var changed = ObserverHelper.GetEvent<RecordChangedEvent<Location>>();
            Assert.Same(changed, ObserverHelper.GetEvent<RecordChangedEvent<Location>>());
            // PublisherThread delivers inside Publish, so the assertions can follow straight after
            // it.
            var token = changed.Subscribe(received.Add, ThreadOption.PublisherThread);

            var record = Location.CeateNew();
            ObserverHelper.GetEvent<RecordChangedEvent<Location>>().Publish(new RecordChangedEventArgs<Location>(new[] { record }, RecordState.Modified));
            ObserverHelper.GetEvent<RecordChangedEvent<Note>>().Publish(new RecordChangedEventArgs<Note>(new Note[0], RecordState.Added));
            Assert.Single(received);
            Assert.Same(record, received[0].Records.Single());
            Assert.Equal(RecordState.Modified, received[0].RecordState);

            changed.Unsubscribe(token);
            changed.Publish(new RecordChangedEventArgs<Location>(new[] { record }, RecordState.Deleted));
            Assert.Single(received);
        }

        /// <summary>
        /// With no privileges, both add and edit are refused before any form builder is created,
        /// and no edit form is registered.
        /// </summary>
        [Fact]
        public void Command_RefusedPrivilege_OpensNoForm()
        {
            var manager = RackManager.Instance;
            // An empty array withdraws every privilege from the session.
            ApplicationSession.Privileges = new Qualetec.DorlaBex.Service.Common.DTO.Privilege[0];
            int built = manager.FormsBuilt;

            manager.Execute(new AddCommand());
            manager.Execute(new EditCommand(new CommandInfo { UniqueId = Guid.NewGuid() }));

            Assert.Equal(built, manager.FormsBuilt);
            Assert.Empty(manager.CurrentForm.EditForm);
        }

        /// <summary>
        /// Opening an edit form takes a server lock on the record's id. A release from another
        /// session leaves the lock in place. Closing the form drops it from EditForm and releases
        /// the lock.
        /// </summary>
        [Fact]
        public void EditCommand_HoldsServerRecordLock_WhileFormIsOpen()
        {
            SignIn();
            var manager = RackManager.Instance;
            // Only Supplier_Modify is granted, which is what LocationHolder checks for edit.
            ApplicationSession.Privileges = new[] { new Qualetec.DorlaBex.Service.Common.DTO.Privilege { PrivilegeId = (int)Privilege.Supplier_Modify } };
            var id = Guid.NewGuid();
            var command = new EditCommand(new CommandInfo { UniqueId = id });

            manager.Execute(command);
            var form = (QualetecFormMode)manager.CurrentForm.EditForm[id];
            Assert.True(form.Visible);
            Assert.Equal(id, form.UniqueId);
            Assert.Equal("Edit Location", form.Text);
            Assert.True(Locked(id));
            // another user's release leaves the lock held
            var other = Repositories.SessionRepository.CreateSession(Guid.NewGuid(), Guid.NewGuid(), (int)TordeMex.SessionType.Desktop, "tests");
            Qualetec.DorlaBex.Business.Loader.BusinessServices.RecordLock.ReleaseLock(new RecordReleaseLockRequest { RecordLockId = id, SessionId = other });
            Assert.True(Locked(id));

            form.Close();
            // DoEvents runs the handlers the close queued before the checks below.
            Application.DoEvents();
            Assert.False(manager.CurrentForm.EditForm.ContainsKey(id));
            Assert.False(Locked(id));
        }

        /// <summary>
        /// Stores two servers in a fresh temp folder, deletes one, and re-adds the other after
        /// changing its Url. After a reload from the folder a single server remains with the new
        /// Url, so adding a known server replaces it instead of adding a second copy.
        /// </summary>
        [Fact]
        public void ApplicationSession_KeepsServerList_AcrossRestart()
        {
            // A unique folder per run keeps servers from earlier runs out of the store.
            var folder = Path.Combine(Path.GetTempPath(), "qualetec-session-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ApplicationSession.LoadSessionContext(folder);
            var main = new CompanyServer { Name = "Main", Url = "localhost", PortNumber = 8001, Protocol = 1, IsDefault = true };
            var old = new CompanyServer { Name = "Old", Url = "10.0.0.2", PortNumber = 8002, Protocol = 2 };
            ApplicationSession.AddServer(main);
            ApplicationSession.AddServer(old);
            ApplicationSession.DeleteServer(old);
            main.Url = "garage-server";
            ApplicationSession.AddServer(main);

            ApplicationSession.LoadSessionContext(folder);

            var server = ApplicationSession.LoadCompanyServers().Single();
            Assert.Equal(new object[] { "Main", "garage-server", 8001, 1, true }, new object[] { server.Name, server.Url, server.PortNumber, server.Protocol, server.IsDefault });
        }
    }
}
