/*
 * Gives typed access to synchronization data held by the untyped base arguments.
 */
namespace Qualetec.Plugins.Accounting.Args
{
    public class DataSynchronizationArgs<T> : SynchronizationArgs
    {
        public DataSynchronizationArgs(T data)
            : base(data)
        { }

        public T Data
        {
            // The cast throws if Record holds something other than a T.
            get { return (T)Record; }
        }


    }
}
