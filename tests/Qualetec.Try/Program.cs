using System;
using System.IO;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Try
{
    /// <summary>
    /// Starts the server in this process on the database folder given (first argument), creates a session for the
    /// seeded Administrator behind the licence check, and opens the client's main window as Program does after a login.
    /// The words "Bookings" and "GSTReturn" after the folder open those licence-gated screens through their managers,
    /// as the tests do, since their ribbon buttons stay hidden behind the refused licence; "Marketing" sets up the
    /// licence-gated Marketing plug-in as the tests do (its Sync button and preference page).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var folder = Path.GetFullPath(args.Length > 0 ? args[0] : "try-database");
            var main = TestClient.Start(folder);
            main.OnLoaded += delegate
            {
                if (Array.IndexOf(args, "Bookings") > 0)
                    ((IWindowManager)ApplicationManager.Manager<IBookingManager>()).Execute(new SearchCommand());
                if (Array.IndexOf(args, "Marketing") > 0)
                    TestClient.AddMarketing();
                if (Array.IndexOf(args, "GSTReturn") > 0)
                    ((IWindowManager)ApplicationManager.Manager<IGSTReturnManager>()).Execute(
                        new SearchCommand(pCommandInfo: new GSTCommandInfo { CultureName = "en-NZ" }));
            };
            System.Windows.Forms.Application.Run(main);
        }
    }
}
