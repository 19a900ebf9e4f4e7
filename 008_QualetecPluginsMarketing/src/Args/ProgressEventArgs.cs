/*
 * Event data for export or import progress: percentage done plus total, successful, failed and
 * processed item counts; frmSync clamps PercentComplete to 0–100.
 */
using System;

namespace Qualetec.Plugins.Marketing.Args
{
    public class ProgressEventArgs : EventArgs
    {
        #region Properties

        public double PercentComplete { get; set; }

        public int TotalItem { get; set; }

        public int SuccessItem { get; set; }

        public int FailedItem { get; set; }

        public int Processed { get; set; }

        #endregion

        #region Constructor
        public ProgressEventArgs()
        {
        }
        #endregion
    }
}
