/*
 * Event data carrying one record, fixed at construction, to a handler such as SynchronizeAction,
 * which fills in the row state, success flag and message.
 */
using System;
using System.Data;

namespace Qualetec.Plugins.Marketing.Args
{
    public class SynchronizationArgs : EventArgs
    {
        #region Constructor

        public SynchronizationArgs(object record)
        {
            Record = record;
        }

        #endregion

        #region Properties

        public object Record { get; private set; }
        
        public DataRowState State { get; set; }

        public bool Success { get; set; }

        public string Message { get; set; }

        #endregion
    }
}
