/*
 * Places controls supplied by plugin extensions into host controls. On a Form, the host is found
 * by the extension's ControlProvider name anywhere in the control tree; on any other parent, the
 * parent itself is the host. Each item is created from its type by reflection or from its builder,
 * then fill-docked into the host.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ProviderHelpers;

#endregion

namespace Qualetec.Windows.Common.Plugins.ProviderHelpers
{
    public class PluginProviderHelperExtension : PluginProviderHelper
    {
        #region Constructors
        public PluginProviderHelperExtension(String provider)
            : base(provider)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// base.HelperFill always runs first, even when the plugin has no extensions or no parent
        /// is set.
        /// </summary>
        public override void HelperFill(Plugin plugin)
        {
            base.HelperFill(plugin);

            if ((plugin.Extensions != null) && (ParentObject != null))
            {
                plugin.Extensions.ForEach(ext =>
                {
                    if (IsOkToAddElement(ext))
                    {
                        Control extensionControl = GetExtensionControl(ext);

                            if (extensionControl != null)
                            {
                                foreach (KeyValuePair<String, IPluginItem> pair in ext.ExtensionItems)
                                {
                                    IPluginItem item = pair.Value;

                                    // Items whose Name is already a key among the host's direct
                                    // child controls are skipped.
                                    if (!extensionControl.Controls.ContainsKey(item.Name))
                                    {
                                        Control c = CreateControl(item);
                                        c.Dock = DockStyle.Fill;
                                        extensionControl.Controls.Add(c);
                                    }
                                }
                            }
                        }
                    }
                 );
            }
            
        }

        private Control GetExtensionControl(IPluginExtension ext)
        {
            if (ParentObject is Form)
            {
                // With searchAllChildren set, nested containers are searched as well, and the
                // first control named by ControlProvider is used. If none is found, null is
                // returned and the extension is skipped.
                return ((Form)ParentObject).Controls.Find(ext.ControlProvider, true).FirstOrDefault();
            }
            {
                // Reached only when the parent is not a Form. A parent that is not a Control gives
                // null.
                return ParentObject as Control;
            }
        }

        /// <summary>
        /// A declared Type wins: it is created by full name from the item's assembly, so it needs a
        /// public parameterless constructor. Only without a Type is the builder used, and it
        /// receives the parent's form handler. With neither, null is returned.
        /// </summary>
        private Control CreateControl(IPluginItem item)
        {
            Control ctrl = null;

            // Read the type from the plugin information
            //
            if (item.Type != null)
            {
                // Create the instance using the information in the the plugin information
                //
                ctrl = (Control) item.Assembly.CreateInstance(item.Type.FullName);
            }
            else 
            {
                if (item.Builder != null)
                {
                    // Call the Control builder to aquire adn instance of the customer Control
                    //
                    ctrl = item.Builder.Create(GetFormHandler(ParentObject));
                }
            }

            return ctrl;
        }

        #endregion
    }
}
