/*
 * Carries import progress: a completion percentage plus counts of total and processed items.
 */
using System;

namespace Qualetec.Plugins.Supplier.Events
{
    public class ImportProgressEventArgs : EventArgs
    {
        #region Properties

        public double PercentComplete { get; set; }

        public int TotalItem { get; set; }

        public int Processed { get; set; }

        #endregion
    }
}
