/*
 * Carries a record's Guid and its System.Data row state, such as Added or Deleted, to
 * record-command handlers.
 */
using System;
using System.Data;

namespace Qualetec.Windows.Args
{
    public class CommandExecuteEventArgs : EventArgs
    {
        #region Fields and Propeties
        private Guid _id;
        private DataRowState _rowState;

        public CommandExecuteEventArgs(Guid id, DataRowState rowState)
        {
            _id = id;
            _rowState = rowState;
        }

        public Guid RecordId
        {
            get{ return _id; }
        }

        public DataRowState RowState
        {
            get{ return _rowState; }
        }
        #endregion
    }
}
