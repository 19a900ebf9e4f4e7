/*
 * Turns plugin ribbon-bar descriptions into large buttons on the ribbon control given to the
 * constructor. Tabs and panels are found by exact title before new ones are made, so plugins
 * naming the same tab and group share one tab and one panel. Button images go into the ribbon's
 * image list and are referenced by index.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using CodeFluent.Runtime.Design;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.ProviderHelpers;
using Qualetec.Windows.Plugins.Interfaces;

#endregion

namespace Qualetec.Windows.Common.Plugins.ProviderHelpers
{
    public class CodeFluentProviderRibbonBar : PluginProviderHelper
    {
        public CodeFluentProviderRibbonBar(String provider, RibbonControl ribbonControl)
            : base(provider, ribbonControl)
        {
        }

        /// <summary>
        /// Nothing happens unless the plugin declares ribbon bars and a parent object is set.
        /// base.HelperFill runs only in that case.
        /// </summary>
        public override void HelperFill(Plugin plugin)
        {
            RibbonControl ribbonBar = null;

            RibbonTab ribbonTab = null;

            RibbonPanel ribbonPanel = null;

            // Ensure an menubar is added by the plugin and we have an valid parent object
            //
            if ((plugin.RibbonBars != null) && (ParentObject != null))
            {
                base.HelperFill(plugin);

                ribbonBar = ParentObject as RibbonControl;

                foreach (IPluginRibbonBar pRibbonBar in plugin.RibbonBars)
                {

                    // Bars rejected by IsOkToAddElement add no tab, panel or button.
                    if (IsOkToAddElement(pRibbonBar))
                    {
                        // Get a handle onto the ribbon tab in the off change the tap already exists
                        // in the case of a brgin added by another plugin under the same tab.
                        //
                        ribbonTab = FindRibbonTab(pRibbonBar.RibbonTabName, ribbonBar);

                        // The title match is case-sensitive. A tab named "Home" is therefore not
                        // reused for "home", and a second tab is created.
                        if (ribbonTab == null)
                        {
                            // New tab, create it
                            ribbonTab = CreateRibbonTab(pRibbonBar.RibbonTabName);
                            ribbonBar.Tabs.Add(ribbonTab);
                        }

                        // Now attach group to the ribbon 
                        ribbonPanel = FindRibbonGroup(ribbonTab, pRibbonBar.RibbonGroupName);
                        
                        // Panels are looked up only inside the chosen tab, so the same group name
                        // under two tabs gives two panels.
                        if (ribbonPanel == null)
                        {
                            // This is the actual grouping under the ribbonBar
                            ribbonPanel = CreateRibbonBarGroup(pRibbonBar.RibbonGroupName);
                            ribbonTab.Panels.Add(ribbonPanel);
                        }
                        
                        // Every element becomes a button, read through the IPluginRibbonButtonItem
                        // interface.
                        foreach (KeyValuePair<String, IPluginItem> item in pRibbonBar.RibbonElements)
                        {
                            // The reference ribbonBar is only required if there is an image
                            ribbonPanel.Items.Add(CreateRibbonElement(item.Value as IPluginRibbonButtonItem, ribbonBar));
                        }
                    }
                }
            }
        }

        private RibbonPanel FindRibbonGroup(RibbonTab ribbonTab, String groupName)
        {
            // Returns the first panel whose title equals groupName, or null when none does, which
            // tells the caller to create one.
            return ribbonTab.Panels.AsEnumerable().Where(g => g.Title == groupName).FirstOrDefault();
        }

        private RibbonTab FindRibbonTab(String ribbonName, RibbonControl ribbonBar)
        {
            return ribbonBar.Tabs.AsEnumerable().Where(rt => rt.Title == ribbonName).FirstOrDefault();
        }

        private RibbonTab CreateRibbonTab(String text)
        {
            return new RibbonTab(text);
        }

        private RibbonPanel CreateRibbonBarGroup(String groupName)
        {
            RibbonPanel grp = new RibbonPanel();
            grp.Title = groupName;

            return grp;
        }

        private RibbonItem CreateRibbonElement(IPluginRibbonButtonItem item, RibbonControl ribbonBar)
        {
            RibbonButton ribbonButton = new RibbonButton(item.Text);
            ribbonButton.Mode = RibbonItemMode.Large;
            
            if (item.Image != null)
            {
                // The image is added with magenta as its transparent colour. The index returned by
                // Images.Add is what links the button to that image.
                ribbonButton.IconIndex = ribbonBar.ImageList.Images.Add(item.Image, System.Drawing.Color.Magenta);
            }
             
            // The plugin item's own OnClick handler answers the button's mouse clicks.
            ribbonButton.MouseClick += item.OnClick;

            return ribbonButton;
        }
    }
}
