/*
 * Holds the process-wide plugin registry and provider table, each created on first access, plus
 * the application's main form. Loading code reaches both registries through these properties, so
 * every caller shares the same instances.
 */
using System.Windows.Forms;

namespace Qualetec.Windows.Plugins
{
    public class General
    {
        private static Plugins myPlugins;
        private static PluginProviders myPluginProviders;
        private static Form mainForm;
        public static Plugins MyPlugins
        {
            get
            {
                if (myPlugins == null)
                    myPlugins = new Plugins();

                return myPlugins;
            }
        }

        public static PluginProviders MyPluginProviders
        {
            get
            {
                if (myPluginProviders == null)
                    myPluginProviders = new PluginProviders();
                return myPluginProviders;
            }
        }

        /// <summary>
        /// Only stored here and never set by this class; whoever owns the main form assigns it, and
        /// it is null until then.
        /// </summary>
        public static Form GlobalApplication
        {
            get { return mainForm; }
            set { mainForm = value; }
        }
    }
}
