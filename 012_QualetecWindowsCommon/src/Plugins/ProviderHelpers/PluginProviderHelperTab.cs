#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ProviderHelpers;

#endregion

namespace Qualetec.Windows.Common.Plugins.ProviderHelpers
{
    public class PluginProviderHelperTab : PluginProviderHelper
    {
        #region Fields
        /// <summary>
        /// store a list of all pages that need to be added, this ensures that 
        /// the controls we are looking for are there before we do any work 
        /// </summary>

        private List<TabPage> _tabPagesRemoved;
        #endregion

        #region Events
        public event ControlEventHandler ControlAdded;

        #endregion

        #region Constructors
        public PluginProviderHelperTab(String sProvider)
            : base(sProvider)
        {
        }

        #endregion

        #region Methods
        protected virtual void OnControlAdded(Object sender, ControlEventArgs e)
        {
            if (ControlAdded != null)
            {
                ControlAdded(sender, e);
            }
        }

        public override void HelperFill(Plugin plugin)
        {
            if ((plugin.Tabs != null) && (ParentObject != null))
            {
                plugin.Tabs.ForEach(tab =>
                    {
                        if (IsOkToAddElement(tab))
                        {
                            Boolean tabPageRemoved = false;

                            TabControl tabControl = GetTabControl(tab);

                            if (tabControl != null)
                            {
                                tab.TabItems.ToList().ForEach(ti =>
                                    {
                                        IPluginTabPage pTabPage = ti.Value as IPluginTabPage;

                                        if (tabControl.TabPages[pTabPage.Name] == null)
                                        {
                                            // Create a new tabpage
                                            // 
                                            TabPage tabPage = new TabPage(pTabPage.Title);
                                            tabPage.Name = pTabPage.Name;

                                            if (!String.IsNullOrWhiteSpace(pTabPage.InsertAfterTabPageText))
                                            {
                                                int tabPageIndex = GetTABItemPosition(tabControl, pTabPage.InsertAfterTabPageText);

                                                if (tabPageIndex > -1)
                                                {
                                                    // remove tab pages after insert point so that item going to inseret can then be added
                                                    RemoveAllTabPagesAfterPosition(tabControl, tabPageIndex);

                                                    // need to know this as it effects the page tab order which needs to be cleaned up afterwards
                                                    tabPageRemoved = true;
                                                }

                                            }
                                            else
                                            {
                                                if (pTabPage.InsertPosition > 0)
                                                {
                                                    // remove tab pages after insert point so that item going to inseret can then be added
                                                    RemoveAllTabPagesAfterPosition(tabControl, pTabPage.InsertPosition - 1);

                                                    // need to know this as it effects the page tab order which needs to be cleaned up afterwards
                                                    tabPageRemoved = true;
                                                }
                                            }


                                            // Add the current page
                                            //
                                            tabControl.TabPages.Add(tabPage);

                                            // because page has been insert page must fit back into the rest of the system as the insert
                                            // point will effect the overall tabindex number.
                                            //
                                            if (tabPageRemoved)
                                            {
                                                AddAllTabPagesThatWereRemoved(tabControl);
                                                tabPageRemoved = false;
                                            }

                                            Control control = CreateControl(pTabPage);
                                            control.Dock = DockStyle.Fill;
                                            tabPage.Controls.Add(control);

                                            RegisterPage(tabPage);
                                        }
                                    }
                                    );
                            }
                        }
                    }
                );
                
            }
        }

        /// <summary>
        /// Add the page handle to pages list
        /// </summary>
        /// <param name="tp"></param>
        private void RegisterPage(TabPage tp)
        {
            IModeView modeView = ParentObject as IModeView;

            if (modeView != null && modeView.Pages != null)
            {
                modeView.Pages.Add(tp);
            }
        }
        private TabControl GetTabControl(IPluginTab tab)
        {
            if (ParentObject is Form)
            {
                return ((Form)ParentObject).Controls.Find(tab.ParentTabName, true).FirstOrDefault() as TabControl;
            }
            else
            {
                return ParentObject as TabControl;
            }
        }

        private Control CreateControl(IPluginTabPage tabPage)
        {
            Control ctrl = null;

            // Read the type from the plugin information
            //
            if (tabPage.Type != null)
            {
                // Create the instance using the information in the the plugin information
                //
                ctrl = (Control) tabPage.Assembly.CreateInstance(tabPage.Type.FullName);
            }
            else 
            {
                if (tabPage.Builder != null)
                {
                    // Call the Control builder to aquire adn instance of the customer Control
                    //
                    ctrl = tabPage.Builder.Create();
                }
            }

            if (ctrl is IPluginControl)
            {
                ((IPluginControl)ctrl).FormHandler = GetFormHandler(ParentObject);
            }

            return ctrl;
        }
        /// <summary>
        /// This will add all the tab pages removed back into the table in the correct order
        /// </summary>
        /// <param name="tabControl"></param>
        private void AddAllTabPagesThatWereRemoved(TabControl tabControl)
        {

            foreach (TabPage tabPage in _tabPagesRemoved)
            {
                // Every tab page in the list is one further along from the plugin
                // tabpage added so it needs one added to the tabIndex to pull it on behind the 
                // the newly added one
                tabPage.TabIndex = tabPage.TabIndex + 1;
                tabControl.TabPages.Add(tabPage);
            }
        }

        /// <summary>
        /// Remove all tabpages after a certain tab position
        /// </summary>
        /// <param name="tabControl"></param>
        /// <param name="position"></param>
        private void RemoveAllTabPagesAfterPosition(TabControl tabControl, int position)
        {
            // Create out list of Removed tabpages
            _tabPagesRemoved = new List<TabPage>();

            foreach (TabPage tabPage in tabControl.TabPages)
            {
                // if the item is after the one we want to pin point then add to the removed list
                if (tabControl.TabPages.IndexOf(tabPage) > position)
                {
                    _tabPagesRemoved.Add(tabPage);
                }
            }

            // Then we remove them here
            foreach (TabPage tabPageInRemovedList in _tabPagesRemoved)
            {
                tabControl.TabPages.Remove(tabPageInRemovedList);
            }
        }

        /// <summary>
        /// Get the position of the tab page item
        /// </summary>
        /// <param name="tabControl"></param>
        /// <param name="sTabName"></param>
        /// <returns></returns>
        private int GetTABItemPosition(TabControl tabControl, string sTabName)
        {
            int iTAbPage = -1;
            foreach (TabPage tabPage in tabControl.TabPages)
            {
                if (tabPage.Text.ToLower() == sTabName.ToLower())
                {
                    iTAbPage = tabControl.TabPages.IndexOf(tabPage);
                }
            }

            return iTAbPage;
        }

        private bool ContainsTabPage(TabControl oTabControl, string sPageTitle)
        {
            bool blnResult = false;

            foreach (TabPage oTabPage in ((TabControl)ParentObject).TabPages)
            {
                string sTitle = oTabPage.Text.Split('(')[0].TrimEnd(' ');

                if ((oTabPage.Text.ToLower() == sPageTitle.ToLower()) || (sTitle.ToLower() == sPageTitle.ToLower()))
                {
                    blnResult = true;
                }
            }

            return blnResult;
        }

        #endregion
    }
}
