using System;
using System.ComponentModel;

namespace Qualetec.Windows.Common.Presenter
{
    /// <summary>
    /// Runs one piece of work off the UI thread at a time. TaskCompleted is raised on the thread
    /// that started the work, with the work's result as the event's UserState.
    /// </summary>
    public class AsynchronousTask
    {
        private readonly BackgroundWorker _worker = new BackgroundWorker();

        public AsynchronousTask()
        {
            _worker.RunWorkerCompleted += (s, e) =>
            {
                if (TaskCompleted != null)
                    TaskCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.Error == null && !e.Cancelled ? e.Result : null));
            };
        }

        public event AsyncCompletedEventHandler TaskCompleted;

        public bool IsBusy
        {
            get { return _worker.IsBusy; }
        }

        public void TaskAsyncGet<T>(Func<T> work)
        {
            DoWorkEventHandler handler = null;
            handler = (s, e) =>
            {
                _worker.DoWork -= handler;
                e.Result = work();
            };
            _worker.DoWork += handler;
            _worker.RunWorkerAsync();
        }
    }
}
