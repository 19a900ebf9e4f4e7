/*
 * Event data with a settable Cancel flag, passed by IPluginMarketing's Stoping event.
 */
using System;

namespace Qualetec.Plugins.Marketing.Args
{
    public class CancelActionArgs : EventArgs
    {
        #region Properties

        public bool Cancel { get; set; }
        #endregion

        #region Constructor
        public CancelActionArgs()
        {
        }
        #endregion
    }
}
