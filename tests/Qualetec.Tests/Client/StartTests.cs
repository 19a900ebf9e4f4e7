/*
 * Drives the desktop client through its start-up screens against the test server: the main window
 * and its ribbon, the company-server list, and the login window. Modal dialogs that appear are
 * answered inside a Dialogs scope by the callback given to it. The message checks search the text
 * that scope gathers in Seen. The server-list and login tests first delete every stored company
 * server, so each starts from an empty list, and the login test deletes the server it added when
 * it is done. Controls that the forms keep private are reached by name through Field.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows.Application;
using Qualetec.Windows.Common;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>The client frame (019): start to the login window, the server list, the login refused by the licence, the main window.</summary>
    [SettleScreens]
    public class StartTests
    {
        [Fact]
        public void MainWindow_BehindTheLicence_HasBuiltInAndPluginRibbonButtons()
        {
            var main = TestClient.Show();

            // Screens open as children inside the main window, which is why the click below is
            // checked through MdiChildren.
            Assert.True(main.IsMdiContainer);
            Assert.StartsWith("User: ", main.StatusStrip.Items["tssUserLogin"].Text);
            var tabs = main.RibbonBar.Tabs.Select(t => t.Title).ToList();
            Assert.Contains("Sales", tabs);
            // Buttons are gathered over every tab and panel, so the checks hold wherever on the
            // ribbon the two buttons sit.
            var buttons = main.RibbonBar.Tabs.SelectMany(t => t.Panels).SelectMany(p => p.Items).Select(b => b.Text).ToList();
            Assert.Contains("Customers", buttons);
            Assert.Contains("Import/Export", buttons);

            TestClient.Click(TestClient.RibbonButton("Payment Terms"));
            Assert.Contains(main.MdiChildren, f => f.Visible);
        }
    
        /// <summary>
        /// Reads a non-public instance field declared on the control's runtime type; private fields
        /// of base classes are not found this way. A wrong name makes GetValue throw on a null
        /// FieldInfo, and a field of another control type fails the cast.
        /// </summary>
        static T Field<T>(Control form, string name) where T : Control
        {
            return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void ServerList_AddsAServerThatAnswers_AndDeletesIt()
        {
            TestClient.Start();
            foreach (var old in ApplicationSession.LoadCompanyServers())
                ApplicationSession.DeleteServer(old);

            using (var list = new frmServerList())
            using (var dialogs = new Dialogs(form =>
            {
                // Only the company-server dialog is filled in and confirmed; every other dialog,
                // such as the remove confirmation, is closed with Yes.
                if (form is frmCompanyServer)
                {
                    // Typed once the dialog has wired its fields (when shown), which enables OK.
                    Dialogs.WaitFor(() =>
                    {
                        Field<Control>(form, "txtPort").Text = TestServer.Port.ToString();
                        // Clearing first makes the next line a real change, so the box's
                        // text-changed handling runs even when it already held this host.
                        Field<Control>(form, "txtUrlServer").Text = "";
                        Field<Control>(form, "txtUrlServer").Text = "localhost";
                        return Field<Button>(form, "btnOk").Enabled;
                    });
                    Field<Button>(form, "btnOk").PerformClick();
                }
                else
                    Dialogs.Close(form, DialogResult.Yes);
            }))
            {
                list.Show();
                var grid = Field<Qualetec.Windows.Controls.Grid.QualetecGrid>(list, "qualetecGrid1");
                grid.Buttons.ButtonAdd.PerformClick();
                // Single also proves that the add left exactly one server, since the list was
                // emptied above.
                var server = ApplicationSession.LoadCompanyServers().Single();
                Assert.Equal(new object[] { "localhost", TestServer.Port, 1 }, new object[] { server.Name, server.PortNumber, server.Protocol });

                var rows = Field<Qualetec.Windows.Controls.Grid.QualetecDataGridView>(list, "qualetecDataGridView1");
                // The grid reloads after the add, so the row is selected only once it is there and
                // deleting is allowed.
                Dialogs.WaitFor(() => rows.Rows.Count == 1 && grid.AllowDelete);
                rows.Rows[0].Selected = true;
                grid.Buttons.ButtonDelete.PerformClick();
                // The delete confirmation is answered Yes by the handler, after which the grid
                // empties and deleting is disabled again.
                Dialogs.WaitFor(() => rows.Rows.Count == 0 && !grid.AllowDelete);
                Assert.Empty(ApplicationSession.LoadCompanyServers());
                Assert.Contains(dialogs.Seen, t => t.Contains("Do you want to remove Company Server"));
                // The list's last reload hands its end to the UI thread; it is let through before the form goes.
                Dialogs.RunFor(3);
            }
        }

        [Fact]
        public void Login_OnTheDefaultServer_IsRefusedWithTheLicenceMessage()
        {
            TestClient.Start();
            foreach (var old in ApplicationSession.LoadCompanyServers())
                ApplicationSession.DeleteServer(old);
            // A default server on the test server's port is stored so the login window has one to
            // use.
            ApplicationSession.AddServer(new Qualetec.Windows.Common.Database.CompanyServer { Name = "localhost", Url = "http://localhost:" + TestServer.Port, PortNumber = TestServer.Port, Protocol = 1, IsDefault = true });
            var login = new frmLogin();
            using (var dialogs = new Dialogs(form => Dialogs.Close(form, DialogResult.Cancel)))
            {
                login.Show();
                // Waits for the window title to take on this text before the credentials are
                // typed.
                Dialogs.WaitFor(() => login.Text.Contains("Test Garage"));
                Field<Control>(login, "txtUserName").Text = "Administrator";
                Field<Control>(login, "txtPassword").Text = "admin";
                Field<Button>(login, "btnOk").PerformClick();

                // The handler cancels every dialog. Among the texts seen are the licence failure
                // and the activation window's title, which is read from a new frmActivation.
                Assert.False(login.Success);
                Assert.Contains(dialogs.Seen, t => t.Contains("could not be verified"));
                Assert.Contains(dialogs.Seen, t => t.Contains(new frmActivation().Text));
            }
            login.Close();
            foreach (var server in ApplicationSession.LoadCompanyServers())
                ApplicationSession.DeleteServer(server);
        }
    }
}
