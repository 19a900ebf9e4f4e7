using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Qualetec.Windows.Controls
{
    /// <summary>
    /// A binding list for a control's data source that may be filled from any thread: every change
    /// is carried out on the control's thread. Between BeginBinding and EndBinding the control's
    /// layout is suspended and no list change is raised; EndBinding then resets the bindings once.
    /// </summary>
    public class AsyncBindingList<T> : BindingList<T>
    {
        private readonly ISynchronizeControlInvoke _control;
        private bool _disposed;

        public AsyncBindingList(ISynchronizeControlInvoke control)
        {
            _control = control;
            if (_control != null)
                _control.Disposed += (s, e) => _disposed = true;
        }

        public void BeginBinding()
        {
            Invoke(() =>
            {
                _control.SuspendLayout();
                RaiseListChangedEvents = false;
            });
        }

        public void EndBinding()
        {
            Invoke(() =>
            {
                RaiseListChangedEvents = true;
                ResetBindings();
                _control.ResumeLayout();
            });
        }

        public void AddRange(IEnumerable<T> items)
        {
            var list = items.ToList();
            Invoke(() => list.ForEach(Add));
        }

        public int RemoveAll(Predicate<T> match)
        {
            var removed = this.Where(i => match(i)).ToList();
            Invoke(() => removed.ForEach(i => Remove(i)));
            return removed.Count;
        }

        protected override void InsertItem(int index, T item)
        {
            Invoke(() => base.InsertItem(index, item));
        }

        protected override void SetItem(int index, T item)
        {
            Invoke(() => base.SetItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            Invoke(() => base.RemoveItem(index));
        }

        protected override void ClearItems()
        {
            Invoke(() => base.ClearItems());
        }

        /// <summary>
        /// Runs the change on the control's thread and waits for it; once the control is gone, or
        /// when no hop is needed, the change runs here.
        /// </summary>
        private void Invoke(Action action)
        {
            if (_control != null && !_disposed && _control.InvokeRequired)
                _control.Invoke(action, null);
            else
                action();
        }
    }
}
