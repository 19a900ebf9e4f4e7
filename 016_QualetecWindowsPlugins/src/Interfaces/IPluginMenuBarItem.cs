/*
 * One menu bar entry: an IPluginItem with settable text, click handler, image and the entry it
 * follows.
 */
using System;
using System.Drawing;

namespace Qualetec.Windows.Plugins.Interfaces
{
    public interface IPluginMenuBarItem : IPluginItem
    {
        string Text { get; set; }

        EventHandler EventHandler { get; set; }

        Image Image { get; set; }

        string MenuBarItemToBePositionedAfter { get; set; }
    }
}
