/*
 * A plugin element that describes a whole menu bar to add, with its own display and click details,
 * the items it holds, and where it goes among the main menu bars, including an option for when its
 * location is missing.
 */
using System;
using System.Drawing;
using System.Reflection;

namespace Qualetec.Windows.Plugins.Interfaces
{
    public interface IPluginMenuBar : IPluginElement
    {
        string Name { get; }

        string Text { get; }

        Image Image { get; }

        Type Type { get; }

        Assembly Assembly { get; }

        EventHandler EventHandler { get; }

        PluginItems MenuBarItems { get; }

        string MainMenuBarName { get; }

        int Position { get; }

        string InsertLocation { get; }

        string InsertBefore { get; }

        string InsertAfter { get; }

        bool InsertMenuBarIfNotFound { get; }
    }
}
