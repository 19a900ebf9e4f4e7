/*
 * A helper tied to one provider name that holds a parent object, raises DataChanged, and offers
 * clear, fill and per-plugin initialise and finalise steps.
 */
using System;

namespace Qualetec.Windows.Plugins.Interfaces
{
    public interface IPluginProviderHelper
    {
        event EventHandler DataChanged;

        string Provider { get; }

        object ParentObject { get; set; }

        void Clear();

        void HelperInitiase(Plugin oPlugin);

        void HelperFill();

        void HelperFinalise();

        void HelperFinalise(Plugin oPlugin);
    }
}
