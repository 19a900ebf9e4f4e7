/*
 * These tests open setup and security screens from their window managers or the ribbon, fill in
 * the objects or controls their views expose, save through the commit button and check the result
 * on the server through the Agent services. Open runs a command the way the ribbon does and takes
 * the form from the command's FormBuilder; Screen clicks a ribbon button and polls the MDI
 * children for a view interface. Save presses the commit button inside a Dialogs scope that
 * answers OK, and returns the texts of the windows seen, so an empty list means the save raised no
 * message. Several tests also follow the add form to the edit form that replaces it, or reopen a
 * record to see what was kept.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Privilege = Qualetec.DorlaBex.Service.Common.DTO.Privilege;
using Qualetec.Tests.Support;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.View.Company;
using Qualetec.Windows.View.CustomList;
using Qualetec.Windows.View.Employee;
using Qualetec.Windows.View.Insurance;
using Qualetec.Windows.View.PaymentTerm;
using Qualetec.Windows.View.Preference;
using Qualetec.Windows.View.Role;
using Qualetec.Windows.View.User;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>Setup and security screens: each opened through its manager, filled and saved, checked on the server.</summary>
    [SettleScreens]
    public class SetupTests
    {
        // Runs the command as the ribbon or calling screen does and returns the form it opened.
        static Form Open<TManager>(Command command) where TManager : IWindowManager
        {
            // Shows the client first so the main window exists before any screen is opened.
            TestClient.Show();
            ApplicationManager.Manager<TManager>().Execute(command);
            // The command's FormBuilder holds the form it built, which is only read after Execute.
            var form = command.FormBuilder.Form;
            // Returns only once the form is visible, so tests can fill it straight away.
            Dialogs.WaitFor(() => form.Visible);
            return form;
        }

        // Clicks a ribbon button and returns the screen it opened.
        static T Screen<T>(string button) where T : class
        {
            TestClient.Click(TestClient.RibbonButton(button));
            T view = null;
            // T is usually a view interface, so OfType matches the first visible MDI child that
            // implements it.
            Dialogs.WaitFor(() => (view = TestClient.MainWindow.MdiChildren.Where(f => f.Visible).OfType<T>().FirstOrDefault()) != null);
            return view;
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            // Yields each control followed by its whole subtree, in order, and only walks the tree
            // as far as the caller reads.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        // Saves as the commit button does; any message box is answered and its text returned.
        static System.Collections.Generic.List<string> Save(Form form)
        {
            // Each window raised during the save is answered OK, so validation messages do not
            // block the test.
            using (var dialogs = new Dialogs(f => Dialogs.Close(f, DialogResult.OK)))
            {
                ((QualetecFormMode)form).CommitButton.PerformClick();
                // Pumps pending window messages once before the scope closes, then returns the
                // texts it collected.
                Application.DoEvents();
                return dialogs.Seen;
            }
        }

        [Fact]
        public void PaymentTerm_AddedThroughItsForm_IsOnTheServer()
        {
            var form = Open<IPaymentTermManager>(new AddCommand());
            var term = ((IPaymentTermView)form).PaymentTerm;
            term.PaymentName = "Net 14";
            term.Description = "Fourteen days";
            term.DueDays = 14;
            // 2.5 entered on the form is held on the server as 0.025, as the assertion below
            // expects (2.5 / 100).
            term.Discount = 2.5m;
            Save(form);

            // The server calls the name PaymentTermName where the view says PaymentName; Single
            // expects exactly one term of that name.
            var saved = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.Single(p => p.PaymentTermName == "Net 14");
            Assert.Equal(new object[] { "Fourteen days", 14, 0.025m }, new object[] { saved.Description, saved.DaysDue, saved.Discount });
            ((Form)Screen<IFindPaymentTermView>("Payment Terms")).Close();
        }

        [Fact]
        public void PaymentTerm_DueDaysTypedAsOneDigit_IsTheValueTheFormReads()
        {
            var form = Open<IPaymentTermManager>(new AddCommand());
            // The first NumericUpDown on the form is taken to be the due days field.
            var dueDays = Descendants(form).OfType<NumericUpDown>().First();
            dueDays.Focus();
            Descendants(dueDays).OfType<TextBox>().Single().Text = "7";   // typed over its 0
            ((QualetecFormMode)form).CommitButton.Focus();
            Assert.Equal(7, ((IPaymentTermView)form).PaymentTerm.DueDays);
            // The form is closed without saving; any window raised while closing is answered No.
            using (new Dialogs(f => Dialogs.Close(f, DialogResult.No)))
                form.Close();
        }

        [Fact]
        public void InsuranceCompany_AddedThroughItsForm_IsListedOnTheManageScreen()
        {
            var form = Open<IInsuranceCompanyManager>(new AddCommand());
            var company = ((IInsuranceCompanyView)form).InsuranceCompanyControl;
            company.CompanyCode = "AA1";
            company.CompanyName = "Auto Assure";
            company.Email = "claims@autoassure.test";
            Save(form);

            // The company is looked up on the server by the code entered on the form.
            var saved = Agent.CompanyService.FindInsuranceCompany(new FindInsuranceCompanyRequest { CompanyCode = "AA1" }).InsuranceCompanies.Single();
            Assert.Equal("Auto Assure", saved.CompanyName);
            var manage = Screen<IFindInsuranceCompanyView>("Insurance Companies");
            // Waits until the manage screen's title contains "(1)".
            Dialogs.WaitFor(() => ((Form)manage).Text.Contains("(1)"));
            ((Form)manage).Close();
        }

        [Fact]
        public void User_AddedThroughItsForm_IsOnTheServer_ADuplicateNameIsRefused()
        {
            var form = Open<IUserManager>(new AddCommand());
            var user = ((IUserView)form).User;
            user.UserName = "clerk";
            user.FirstName = "Mere";
            user.LastName = "Clerk";
            user.Password = "secret";
            user.IsActive = true;
            // The first user saves with no message, and the server then holds the entered first
            // name.
            Save(form);
            Assert.Equal("Mere", Agent.SecurityService.FindUser(new FindUserCredentialRequest { UserName = "clerk" }).Users.Single().FirstName);

            form = Open<IUserManager>(new AddCommand());
            user = ((IUserView)form).User;
            // A second user with an existing user name must be refused.
            user.UserName = "Administrator";
            user.FirstName = "Other";
            user.LastName = "Admin";
            user.Password = "x";
            // The refusal arrives as a message box whose text Save returns.
            Assert.Contains(Save(form), t => t.Contains("Unable to add user"));
            // The server still holds just one user of that name.
            Assert.Single(Agent.SecurityService.FindUser(new FindUserCredentialRequest { UserName = "Administrator" }).Users);
            form.Close();
        }

        [Fact]
        public void Role_AddedThroughItsForm_IsOnTheServer_AndKeepsThePrivilegesMovedOnItsPermissionTab()
        {
            var form = Open<IRoleManager>(new AddCommand());
            var role = ((IRoleView)form).Role;
            role.RoleName = "Front desk";
            role.Description = "Bookings and invoices";
            role.IsActive = true;
            // An empty list means the save raised no message.
            Assert.Empty(Save(form));
            var saved = Agent.SecurityService.FindRole(new FindSecurityGroupRequest()).Roles.Single(r => r.Name == "Front desk");
            Assert.Equal("Bookings and invoices", saved.Description);

            // the add form gives way to the role's edit form: three privileges given on its Permission tab, one taken back, saved
            Form edit = null;
            Dialogs.WaitFor(() => (edit = TestClient.MainWindow.MdiChildren.FirstOrDefault(f => f.Visible && f is IRoleView)) != null);
            // Finds the Permission tab, selects it and returns its list boxes; index 0 lists the
            // role's privileges and index 1 the rest.
            Func<Form, ListBox[]> lists = f =>
            {
                var page = (TabPage)f.Controls.Find("tpPrivilege", true).Single();
                ((TabControl)page.Parent).SelectedTab = page;
                return Dialogs.All(page).OfType<ListBox>().ToArray();   // has, has not
            };
            var privileges = lists(edit);
            // A new role starts with no privileges.
            Assert.Empty(privileges[0].Items);
            privileges[1].ClearSelected();
            // The first three available privileges are selected together.
            foreach (var i in new[] { 0, 1, 2 }) privileges[1].SetSelected(i, true);
            Dialogs.Button(edit, "< Include").PerformClick();
            privileges[0].ClearSelected();
            privileges[0].SetSelected(0, true);
            // Excluding the first included privilege leaves 3 - 1 = 2.
            Dialogs.Button(edit, "Exclude >").PerformClick();
            var kept = privileges[0].Items.Cast<Privilege>().ToArray();
            Assert.Equal(2, kept.Length);
            Assert.Empty(Save(edit));
            edit.Close();

            var held = Agent.SecurityService.FindGroupPrivilege(new FindSecurityGroupPrivilegeRequest { SecurityGroupId = saved.Id }).SecurityGroupPrevileges;
            // Both sides are sorted, so only the set of privilege ids is compared, not the order.
            Assert.Equal(kept.Select(p => p.PrivilegeId).OrderBy(i => i), held.Select(p => p.PrevilegeId).OrderBy(i => i));
            form = Open<IRoleManager>(new EditCommand(new RoleCommandInfo { UniqueId = saved.Id }));
            // Reopening the role for editing shows the same privilege names in the same order.
            Assert.Equal(kept.Select(p => p.Name), lists(form)[0].Items.Cast<Privilege>().Select(p => p.Name));
            form.Close();
        }

        [Fact]
        public void Employee_AddedThroughItsForm_IsOnTheServer_AndItsEditFormHasTheLoginTab()
        {
            var form = Open<IEmployeeManager>(new AddCommand());
            var employee = ((IEmployeeView)form).Employee;
            employee.FirstName = "Tama";
            employee.LastName = "Reti";
            ((IEmployeeView)form).AdditionalInfo.IsActive = true;
            // The first save, without an employee code, is refused with a required-field message.
            Assert.Contains(Save(form), t => t.Contains("EmployeeCode field is required"));
            employee.EmployeeCode = "T01";
            Assert.Empty(Save(form));

            // the code is required, but the server gives each new employee the next employee number instead
            var saved = Agent.AccountReceivableService.FindEmployee(new FindEmployeeRequest { EmployeeName = "Tama Reti" }).Employees.Single();
            Assert.NotEqual("T01", saved.EmployeeCode);
            Form edit = null;
            Dialogs.WaitFor(() => (edit = TestClient.MainWindow.MdiChildren.FirstOrDefault(f => f.Visible && f is IEmployeeView)) != null);
            // The edit form that replaces the add form has a login tab.
            Assert.NotEmpty(edit.Controls.Find("tpLogin", true));
            edit.Close();
        }

        [Fact]
        public void EmployeeLogin_AddedFromTheLoginTab_IsListedOnThatTab()
        {
            TestClient.Show();
            var employee = Qualetec.DorlaBex.Service.Common.DTO.Employee.CreateNew();
            employee.EmployeeCode = "E01"; employee.FirstName = "Eve"; employee.LastName = "Mechanic"; employee.IsActive = true;
            // The employee is made through the service, so the test starts from its edit form.
            Assert.True(Agent.AccountReceivableService.AddEmployee(new AddEmployeeRequest { Employees = new[] { employee } }).Success);
            var form = Open<IEmployeeManager>(new EditCommand(new EmployeeCommandInfo { UniqueId = employee.Id }));
            var page = (TabPage)form.Controls.Find("tpLogin", true).Single();
            ((TabControl)page.Parent).SelectedTab = page;
            // The login tab holds a single grid, whose Add opens the user form.
            var logins = Dialogs.All(page).OfType<QualetecGrid>().Single();
            // The handler fills in the user form that Add opens and commits it, which creates the
            // login.
            using (new Dialogs(f =>
            {
                var user = ((IUserView)f).User;
                user.UserName = "eve"; user.Password = "secret"; user.FirstName = "Eve"; user.LastName = "Mechanic";
                ((QualetecFormMode)f).CommitButton.PerformClick();
            }))
                logins.Buttons.ButtonAdd.PerformClick();
            // Waits for the new login to show in the tab's grid.
            Dialogs.WaitFor(() => logins.GridResult.Rows.Count == 1);
            Assert.Equal("eve", ((Qualetec.DorlaBex.Service.Common.DTO.UserCredential)logins.GridResult.Rows[0].DataBoundItem).UserName);
            form.Close();
        }

        [Fact]
        public void CustomList_EntryAddedOnTheScreen_IsOnTheServer()
        {
            var screen = Screen<ICustomListView>("Custom Lists");
            var view = screen.CustomList;
            // Waits until the list-type combo has a selection, whose id scopes the server lookup
            // below.
            Dialogs.WaitFor(() => view.CustomListType.SelectedCustomListType != null);
            var typeId = view.CustomListType.SelectedCustomListType.CustomListTypeId;
            ((QualetecGrid)view.CustomList).Buttons.ButtonAdd.PerformClick();
            view.CustomListDetail.Description = "";
            view.CustomListDetail.NotifyCommit();   // refused: no description
            foreach (var text in new[] { "Courtesy car", "Loan van" })
            {
                ((QualetecGrid)view.CustomList).Buttons.ButtonAdd.PerformClick();
                view.CustomListDetail.Description = text;
                view.CustomListDetail.NotifyCommit();
            }

            var entries = Agent.CompanyService.FindCustomList(new FindCustomListRequest { CustomListTypeId = typeId }).CustomList;
            // Sorting the server's descriptions makes the comparison independent of their order,
            // and only the two named entries may be present.
            Assert.Equal(new[] { "Courtesy car", "Loan van" }, entries.Select(e => e.Description).OrderBy(d => d));
            ((Form)screen).Close();
        }

        [Fact]
        public void Company_EditedFromTheRibbon_IsSavedOnTheServer()
        {
            var view = Screen<ICompanyView>("Company");
            // The view's GstNumber reaches the server as GstRegNumber.
            view.Company.GstNumber = "12-345-678";
            view.Company.CompanyRegNumber = "REG 99";
            Save((Form)view);

            var company = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest()).CompanyInfo;
            Assert.Equal(new[] { "12-345-678", "REG 99" }, new[] { company.GstRegNumber, company.CompanyRegNumber });
            ((Form)view).Close();
        }

        [Fact]
        public void Preference_ValueChangedOnItsPage_IsSavedOnTheServer()
        {
            var view = Screen<IPreferenceView>("Preferences");
            // Takes the first grid with a row whose first cell is "SendEmailFrom"; the second
            // column holds the value.
            var grid = Descendants((Form)view).OfType<DataGridView>().First(g => g.Rows.Cast<DataGridViewRow>().Any(r => "SendEmailFrom".Equals(r.Cells[0].Value)));
            var row = grid.Rows.Cast<DataGridViewRow>().First(r => "SendEmailFrom".Equals(r.Cells[0].Value));
            row.Cells[1].Value = "office@workshop.test";
            // An empty template id (read by the maintenance reminders as a Guid) is kept as a Guid.
            var template = Guid.NewGuid();
            // Every grid is searched, since this preference can sit on another grid than
            // SendEmailFrom.
            Descendants((Form)view).OfType<DataGridView>().SelectMany(g => g.Rows.Cast<DataGridViewRow>())
                .First(r => "WarrantReminderEmailTemplateId".Equals(r.Cells[0].Value)).Cells[1].Value = template.ToString();
            Save((Form)view);

            // Each preference is read back under its own type: Email for the sender,
            // VehicleMaintenance for the template id.
            var value = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = (int)TordeMex.PreferenceType.Email }).PreferenceValues.Single(v => v.PreferenceDescription == "SendEmailFrom");
            Assert.Equal("office@workshop.test", value.Value);
            Assert.Equal(template, Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = (int)TordeMex.PreferenceType.VehicleMaintenance })
                .PreferenceValues.Single(v => v.PreferenceDescription == "WarrantReminderEmailTemplateId").Value);
            ((Form)view).Close();
        }
    }
}
