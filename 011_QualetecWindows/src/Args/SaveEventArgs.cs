/*
 * Carries a NotifyType to save handlers; IsHandled starts false until one sets it.
 */
using System;

namespace Qualetec.Windows.Args
{
    public class SaveEventArgs : EventArgs
    {
        public SaveEventArgs(NotifyType notifyType)
        {
            NotifyType = notifyType;
        }
        public bool IsHandled { get; set; }

        public NotifyType NotifyType { get; set; }
    }
}
