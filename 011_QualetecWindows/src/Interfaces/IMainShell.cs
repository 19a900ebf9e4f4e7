/*
 * Exposes a shell's menu strip, tool strip and status strip, plus an OnLoaded event.
 */
using System;
using System.Windows.Forms;

namespace Qualetec.Windows.Interfaces
{
    public interface IMainShell
    {
        MenuStrip MenuStrip { get; }

        ToolStrip ToolStrip { get; }

        StatusStrip StatusStrip { get; }

        event EventHandler OnLoaded;
    }
}
