using System;
using System.ComponentModel;

namespace Qualetec.Windows.Controls
{
    /// <summary>
    /// A control that lists (AsyncBindingList) marshal their changes to and pause while they fill.
    /// </summary>
    public interface ISynchronizeControlInvoke : ISynchronizeInvoke
    {
        event EventHandler Disposed;

        void SuspendLayout();

        void ResumeLayout();
    }
}
