using System;
using System.Threading;
using Qualetec.Log;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Service.Infrastructure
{
    /// <summary>
    /// Runs the maintenance reminder task a minute after the service starts (once its hosts are up)
    /// and then once a day, each run under a server session of its own that is released when the run ends.
    /// </summary>
    public class MaintenanceReminderTaskManager
    {
        private static readonly TimeSpan FirstRunDelay = TimeSpan.FromMinutes(1);
        private static readonly TimeSpan RunInterval = TimeSpan.FromDays(1);

        private Timer _timer;

        public void Start()
        {
            _timer = new Timer(state => RunTasks(), null, FirstRunDelay, RunInterval);
        }

        private void RunTasks()
        {
            try
            {
                var sessionId = Repositories.SessionRepository.CreateSession(Guid.Empty, Guid.NewGuid(), (int)TordeMex.SessionType.Server, Environment.MachineName);
                try
                {
                    Logger.Log("Maintenance reminder task starting");
                    new SendMaintenaceReminderTask(new TaskRun { StartDateTime = DateTime.Now }) { SessionId = sessionId }.Run();
                    Logger.Log("Maintenance reminder task finished");
                }
                finally
                {
                    Repositories.SessionRepository.ReleaseSession(new ReleaseSessionRequest { SessionId = sessionId });
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
    }
}
