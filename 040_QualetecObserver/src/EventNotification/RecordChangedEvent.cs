using Qualetec.Observer.EventArgs;

namespace Qualetec.Observer.EventNotification
{
    /// <summary>
    /// Published when records of type T are added, changed or deleted, so open screens refresh.
    /// </summary>
    public class RecordChangedEvent<T> : CompositeEvent<RecordChangedEventArgs<T>>
    {
    }
}
