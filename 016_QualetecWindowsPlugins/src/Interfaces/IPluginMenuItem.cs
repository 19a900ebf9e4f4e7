/*
 * An IPluginItem for a menu entry, with display, shortcut, checked-state and click details; only
 * Key can be set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Qualetec.Windows.Plugins.Interfaces
{
    public interface IPluginMenuItem : IPluginItem
    {
        string Text { get; }

        string Key { get; set; }

        Shortcut ShortCutKey { get; }

        bool DisplayShortCut { get; }

        bool Checked { get; }

        EventHandler EventHandler { get; }

        Image Image { get; }
    }
}
