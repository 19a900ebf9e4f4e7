using System;
using System.Reflection;
using Qualetec.Windows.Plugins.Builder;
using Qualetec.Windows.Plugins.Dialogs;

namespace Qualetec.Windows.Plugins.Interfaces
{
    /// <summary>
    /// One control a plugin supplies, known either by its Type (and Assembly) or by its Builder.
    /// </summary>
    public interface IPluginItem
    {
        string Name { get; }

        Type Type { get; }

        Assembly Assembly { get; }

        DialogProperties Properties { get; }

        ControlBuilder Builder { get; }
    }
}
