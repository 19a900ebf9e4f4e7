using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CodeFluent.Runtime.Design;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Application;
using Qualetec.Windows.Common;

namespace Qualetec.Tests.Support
{
    /// <summary>
    /// The client started as its Program starts it (config, local session store, managers), then, behind the licence,
    /// what Program does after a successful login: the session, status bar, ribbon, update check, privileges, and
    /// the plug-ins loaded when the main window is shown. Once per process.
    /// </summary>
    public static class TestClient
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static object _program;

        public static frmMain MainWindow { get; private set; }

        public static frmMain Start(string databaseFolder = null)
        {
            if (MainWindow != null)
            {
                TestServer.SignInAdministrator();   // other tests end sessions and change the privileges
                _program.GetType().GetMethod("LoadPrivileges", Hidden).Invoke(null, null);
                return MainWindow;
            }
            TestServer.Start(databaseFolder);
            TestServer.SignInAdministrator();
            // What frmLogin keeps of a successful login.
            var company = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());
            ApplicationSession.LogedInPerson = Agent.SecurityService.FindUser(new FindUserCredentialRequest { UserName = "Administrator" }).Users.First();
            ApplicationSession.Company = company.CompanyInfo;
            ApplicationSession.License = Agent.CompanyService.FindLicense(new FindLicenseRequest()).Licenses.FirstOrDefault();

            var programType = typeof(frmMain).Assembly.GetType("Qualetec.Windows.Application.Program");
            _program = Activator.CreateInstance(programType, true);
            // Program points the Agent at the server in its .config; this one is on the test server's port.
            Agent.SetServiceDetails("localhost", TestServer.Port, 1);

            MainWindow = (frmMain)programType.GetProperty("Shell", Hidden).GetValue(_program);
            MainWindow.StatusStrip.Items["tssStatus"].Text = "Logged in";
            MainWindow.StatusStrip.Items["tssUserLogin"].Text = "User: " + ApplicationSession.LogedInPerson.FirstName + " " + ApplicationSession.LogedInPerson.LastName;
            MainWindow.StatusStrip.Items["tssServer"].Text = "Server: localhost";
            MainWindow.Text += " -- " + company.CompanyInfo.CompanyName;
            MainWindow.SetupModules();
            MainWindow.InitializeAutomaticUpdater(1);
            programType.GetMethod("LoadPrivileges", Hidden).Invoke(null, null);
            MainWindow.OnLoaded += (sender, e) => programType.GetMethod("OnLoaded", Hidden).Invoke(_program, new[] { sender, e });
            return MainWindow;
        }

        /// <summary>Shows the main window as Application.Run does, which loads the plug-ins.</summary>
        public static frmMain Show(string databaseFolder = null)
        {
            Start(databaseFolder);
            if (!MainWindow.Visible)
            {
                MainWindow.Show();
                System.Windows.Forms.Application.DoEvents();
            }
            return MainWindow;
        }

        /// <summary>Behind the licence: the Marketing group set up as its loader does once validation passes.</summary>
        public static void AddMarketing()
        {
            var group = new Qualetec.Plugins.Marketing.MarketingPluginLoader();
            group.PluginInitialize();
            Windows.ApplicationManager.Plugins.PluginGroups.Add(group);
            Windows.ApplicationManager.Providers["frmMain"].ProviderInitialise(group);
            Windows.ApplicationManager.Plugins.Add(group.Name, group);
        }

        public static RibbonButton RibbonButton(string text)
        {
            return Show().RibbonBar.Tabs.SelectMany(t => t.Panels).SelectMany(p => p.Items).OfType<RibbonButton>().First(b => b.Text == text);
        }

        /// <summary>Clicks a ribbon button as the mouse does.</summary>
        public static void Click(RibbonButton button)
        {
            typeof(Control).GetMethod("OnMouseClick", Hidden).Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
