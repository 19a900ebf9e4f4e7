/*
 * Starts the desktop client and manages its lifetime. Main shows a login dialog, and only after a
 * successful login does it fill the shell's status strip and title, set up modules and the
 * updater, load privileges and run the application. The InitializeComponents override reads user
 * settings into static fields before the service endpoint is configured from them. The OnLoaded
 * override loads plugins once the base load has finished. The exception handlers log every
 * exception they receive. A session exception closes the application, and any other exception is
 * shown in a message box only when showMessageOnError is enabled.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Help;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Reporting;
using System.Security.Permissions;

namespace Qualetec.Windows.Application
{
    class Program:ApplicationShell<frmMain>
    {
        static bool showMessageOnError = false;
        static string machineName = "";
        /// <summary>
        /// Stays at 4000 unless the Port setting parses as an int, because SetPortNumber assigns
        /// only on success.
        /// </summary>
        static int port = 4000;
        /// <summary>
        /// SetUpdateInterval passes this field straight to int.TryParse as the out argument, so an
        /// unparseable setting leaves 0 here rather than 1.
        /// </summary>
        static int updateIntervalDay = 1;

        [STAThread]
        static void Main(string[] args)
        {
            Program app = new Program();
            try
            {

                frmLogin frmlogin = new frmLogin();
                frmlogin.ShowDialog();

                // On a failed login Main returns without calling Run, and the finally block still
                // unregisters the exception handlers.
                if (frmlogin.Success)
                {
                    StatusStrip oStatus = app.Shell.StatusStrip;

                    oStatus.Items["tssStatus"].Text =frmlogin.Message;
                    oStatus.Items["tssUserLogin"].Text = string.Format("User: {0} {1}",ApplicationSession.LogedInPerson.FirstName,ApplicationSession.LogedInPerson.LastName);
                    oStatus.Items["tssServer"].Text = string.Format("Server: {0}",frmlogin.MachineName);
                    ((Form)app.Shell).Text = string.Format("{0} -- {1}", ((Form)app.Shell).Text, frmlogin.CompanyName);
                    
                    app.Shell.SetupModules();
                    app.Shell.InitializeAutomaticUpdater(updateIntervalDay);
                   
                    // Privileges are loaded after the shell is set up and before the message loop
                    // starts.
                    LoadPrivileges();

                    // Start the main application.
                    app.Run();
                }

            }

            finally
            {
                if (app != null)
                {
                    app.UnRegisterUnHandledException();
                }
            }

        }

        static void LoadPrivileges()
        {
            // If the response is not successful, ApplicationSession.Privileges keeps whatever
            // value it already had and no error is raised.
            var response = Agent.SecurityService.FindPrivilege(new Qualetec.DorlaBex.Service.Common.Request.FindPrivilegeRequest());
            if (response.Success)
            {
                ApplicationSession.Privileges = response.Privileges;
            }
        }



         /// <summary>
         /// The order matters: SetupConfiguration must run first because machineName and port feed
         /// Agent.SetServiceDetails. RegisterManagers must add its configurations before
         /// ManagerLoader.Load runs.
         /// </summary>
         protected override void InitializeComponents()
        {
             //App Initialization
             SetupConfiguration();
            //End of initalization

            ApplicationSessions();
            ApplyTheming();
            RegisterManagers();
            ApplicationManager.ManagerLoader.Load();
            Agent.SetServiceDetails(machineName, port, 1);
           
            base.InitializeComponents();
        }

         protected override void OnLoaded(object sender, EventArgs e)
         {
             base.OnLoaded(sender, e);
             // Plugins are loaded only after the base load logic has completed.
             ApplicationManager.Plugins.LoadPlugins();

         }


         [SecurityPermission(SecurityAction.Demand, ControlAppDomain = true)]
         protected override void RegisterUnHandleException()
         {
             System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
             // With CatchException, exceptions on the UI thread go to the ThreadException handler
             // instead of ending the process. The AppDomain event covers other threads.
             System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
             AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(currentDomain_UnhandledException);
         }

         protected override void UnRegisterUnHandledException()
         {
             // Unsubscribing with a new delegate works because delegates compare equal when their
             // target and method match.
             System.Windows.Forms.Application.ThreadException -= new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
             AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(currentDomain_UnhandledException);
         }

        static void SetupConfiguration()
         {
             // Opens the configuration of the running executable and takes the first section of
             // the userSettings group. The as-cast gives null if that section is not a
             // ClientSettingsSection.
             ClientSettingsSection configs = ConfigurationManager
                                             .OpenExeConfiguration(
                                                 System.IO.Path.GetFullPath(
                                                     System.Reflection.Assembly.GetExecutingAssembly().Location)).SectionGroups["userSettings"].Sections[0] as ClientSettingsSection;

             SetMachineName(configs);

             SetPortNumber(configs);

             SetErrorMessage(configs);
             SetHelpLocation(configs);

             SetUpdateInterval(configs);

             // The logger receives the same settings section that the Set methods above read from.
             Qualetec.Log.Logger.FileName = "trace_client.txt";
             Qualetec.Log.Logger.Configuration = configs;
         }
        
        void RegisterManagers()
         {
             var oWms = new WindowManagers();

             ReportManagers reportManager = new ReportManagers();
             reportManager.SetupReports();

             ApplicationManager.ManagerLoader.AddRange(oWms.GetManagerConfigurations());
         }

         static void ApplicationSessions()
         {
             // Session context is read from an AppSession path under the application's startup
             // folder.
             ApplicationSession.LoadSessionContext(System.Windows.Forms.Application.StartupPath + "\\AppSession");
         }


         void ApplyTheming()
         {
         }


         void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
         {
             // Both branches log first. Only the session case ends the application.
             if (InvalidSession(e.Exception))
             {
                 Qualetec.Log.Logger.Log(e.Exception);
                 ForceAppToExitForInvalidSession();
             }
             else
             {
                 Qualetec.Log.Logger.Log(e.Exception);
                 DisplayError(e.Exception);

             }
         }

         bool InvalidSession(Exception ex)
         {
             // This is an exact type match, so a subclass of SessionException is not detected. The
             // method recurses through InnerException, so for example an exception wrapping a
             // SessionException still returns true.
             if (ex.GetType() == typeof(SessionException))
                 return true;
             else if (ex.InnerException != null)
                 return InvalidSession(ex.InnerException);
             else
                 return false;
         }

         void currentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
         {
             // ExceptionObject is typed as object; if it is not an Exception, ex is null and null
             // is passed on to the logger and to DisplayError.
             var ex = e.ExceptionObject as Exception;

             Qualetec.Log.Logger.Log(ex);
             DisplayError(ex);
         }

         static void ForceAppToExitForInvalidSession()
         {
             // The flag is set before the warning is shown and before Application.Exit is called.
             ApplicationSession.SkipCloseCheck = true;

             ApplicationManager.MessageShowWarning("Your session has expired. Please click OK to close the application.", "Qualetec workshop");
             System.Windows.Forms.Application.Exit();
         }

         void DisplayError(Exception e)
         {
             if (showMessageOnError)
             {
                 // The parent form is passed both to InvokeIfRequired and on as the message box
                 // owner p.
                 ApplicationManager.InvokeIfRequired(ApplicationManager.ParentForm, p =>
                 {
                     MessageBox.Show(p, e.ToString(), "Qualetec Workshop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                 });
             }
         }

         static void SetPortNumber(ClientSettingsSection configs)
         {
             int parsedPort;
             if (int.TryParse(configs.Settings.Get("Port").Value.ValueXml.InnerText, out parsedPort))
                 port = parsedPort;
         }

         static void SetMachineName(ClientSettingsSection configs)
         {
             // The value is stored as read, without parsing or trimming.
             machineName = configs.Settings.Get("MachineName").Value.ValueXml.InnerText;
         }

         static void SetErrorMessage(ClientSettingsSection configs)
         {
             // bool.TryParse writes false into showMessageOnError when the text is not a valid
             // bool, so errors are then never displayed.
             bool.TryParse(configs.Settings.Get("showMessageOnError").Value.ValueXml.InnerText, out showMessageOnError);
         }

         static void SetHelpLocation(ClientSettingsSection configs)
         {
             // Online help defaults to true and changes only when showHelpOnline parses as a bool.
             bool onlineHelp = true;

             bool parsedOnlineHelp;
             if (bool.TryParse(configs.Settings.Get("showHelpOnline").Value.ValueXml.InnerText, out parsedOnlineHelp))
                 onlineHelp = parsedOnlineHelp;

             HelpFile.OnlineHelp = onlineHelp;
         }


         static void SetUpdateInterval(ClientSettingsSection configs)
         {
             int.TryParse(configs.Settings.Get("CheckUpdateIntervalDay").Value.ValueXml.InnerText, out updateIntervalDay);
         }
    }
}
