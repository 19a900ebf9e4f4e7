/*
 * Holds process-wide connection string, machine name, port, snapshot, background-application and
 * backup-location settings as static properties that any code can set and read without an
 * instance.
 */
namespace Qualetec.ServiceLoader
{
    public class ServiceSessionData
    {
        public static string ConnectionString { get; set; }
        public static string MachineName { get; set; }
        public static int Port { get; set; }
        public static int SnapshotFrequent { get; set; }
        public static bool BackgroundApplicationDisabled { get; set; }
        public static string DatabaseBackupLocation { get; set; }
    }
}
