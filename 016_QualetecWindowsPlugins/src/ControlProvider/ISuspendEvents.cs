/*
 * Pauses and resumes events; IsEventsSuspended reports which state holds.
 */
namespace Qualetec.Windows.Plugins.ControlProvider
{
    public interface ISuspendEvents
    {
        void SuspendEvents();

        void ResumeEvents();

        bool IsEventsSuspended { get; }
    }
}
