using System.Collections.Generic;

namespace Qualetec.Observer.EventArgs
{
    /// <summary>
    /// The records that were added, changed or deleted, and which of these happened.
    /// </summary>
    public class RecordChangedEventArgs<T> : System.EventArgs
    {
        public RecordChangedEventArgs(IEnumerable<T> records, RecordState recordState)
        {
            Records = new List<T>(records);
            RecordState = recordState;
        }

        public IList<T> Records { get; private set; }

        public RecordState RecordState { get; private set; }
    }
}
