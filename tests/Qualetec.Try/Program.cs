using System;
using System.IO;
using Qualetec.Tests.Support;

namespace Qualetec.Try
{
    /// <summary>
    /// Starts the server in this process on the database folder given (first argument), creates a session for the
    /// seeded Administrator behind the licence check, and opens the client's main window as Program does after a login.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var folder = Path.GetFullPath(args.Length > 0 ? args[0] : "try-database");
            System.Windows.Forms.Application.Run(TestClient.Start(folder));
        }
    }
}
