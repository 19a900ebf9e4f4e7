/*
 * Identifies an item by Guid and optionally a SavingType for what follows execution.
 */
using System;

namespace Qualetec.Windows.Args
{
    public class ItemExecuteEventArgs : EventArgs
    {
        #region [---Fields---]
        private Guid id;
        private SavingType? savingType;
        #endregion

        #region [---Constructor---]
        /// <summary>
        /// Leaves CommandAfterExecuted null, so handlers must treat a missing follow-up as a valid
        /// case.
        /// </summary>
        public ItemExecuteEventArgs(Guid id) : this(id, null) { }

        public ItemExecuteEventArgs(Guid id, SavingType? commandAfterExecuted)
        {
            this.id = id;
            savingType = commandAfterExecuted;
        }

        #endregion

        #region [---Properties---]
        /// <summary>
        /// Gets id of the selected item
        /// </summary>
        public Guid Id
        {
            get { return id; }
        }

        public SavingType? CommandAfterExecuted
        {
            get { return savingType; }
        }
        #endregion
    }
}
