/*
 * Keeps a name-keyed registry of plugins for one provider and decides which plugin elements may be
 * inserted into a parent control. HelperInitiase registers a plugin, HelperFill re-runs
 * registration for every registered plugin, and HelperFinalise unregisters them. IsOkToAddElement
 * filters elements by provider, by their InsertElement flag and, when they carry conditions, by
 * evaluating those conditions against the parent control's form. That condition check needs
 * ParentObject to be a Control.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.Plugins.ProviderHelpers
{
    /// <summary>
    /// Create a new PluginProviderHelper object providing it with the provider name.
    /// The providerhelper can be given a parent object (the parent object)
    /// to store information.
    /// </summary>
    public class PluginProviderHelper: IPluginProviderHelper
    {
        public event EventHandler DataChanged;

        /// <summary>
        /// Created in the constructor and emptied by Clear; subclasses reach it through
        /// ControlDisplaying.
        /// </summary>
        private Hashtable moControlsDisplaying;
        protected ArrayList moCustomControls = new ArrayList();
        /// <summary>
        /// Keyed by Plugin.Name, so two plugins with the same name cannot both be registered.
        /// </summary>
        protected HybridDictionary moPlugins = new HybridDictionary();
        private object moParentObj;
        private string msProvider;

        public PluginProviderHelper(string sProvider)
        {
            this.InitConstructor(sProvider, null);
        }

        public PluginProviderHelper(string sProvider, object parentObject)
        {
            this.InitConstructor(sProvider, parentObject);
        }

        private void InitConstructor(string sProvider, object parentObject)
        {
            moControlsDisplaying = new Hashtable();
            msProvider = sProvider;
            moParentObj = parentObject;

        }
        #region IPluginProviderHelper Members
        public string Provider
        {
            get { return msProvider; }
        }

        public object ParentObject
        {
            get { return moParentObj; }
            set { moParentObj = value; }
        }
        /// <summary>
        /// Only the displaying table and the parent are reset; registered plugins stay in
        /// moPlugins.
        /// </summary>
        public void Clear()
        {
            if (moControlsDisplaying != null)
                moControlsDisplaying.Clear();
            moParentObj = null;
        }
        /// <summary>
        /// A plugin whose name is already present is ignored, so the first one registered under a
        /// name is kept.
        /// </summary>
        public virtual void HelperInitiase(Plugin oPlugin)
        {
            if (!moPlugins.Contains(oPlugin.Name))
            {
                moPlugins.Add(oPlugin.Name, oPlugin);
            }
        }

        public void HelperFill()
        {
            foreach (DictionaryEntry oEntry in moPlugins)
            {
                HelperFill((Plugin)oEntry.Value);
            }
        }
        /// <summary>
        /// In the base class this only re-registers, which adds nothing for plugins already in
        /// moPlugins.
        /// </summary>
        public virtual void HelperFill(Plugin oPlugin)
        {
            HelperInitiase(oPlugin);
        }

        protected Hashtable ControlDisplaying
        {
            get { return moControlsDisplaying; }
        }

        public void HelperFinalise()
        {

            // Enumerates a copy because each call removes entries from moPlugins.
            foreach (DictionaryEntry oEntry in new Hashtable(moPlugins))
            {
                HelperFinalise((Plugin)oEntry.Value);
            }


        }
        public void HelperFinalise(Plugin oPlugin)
        {
            if (moPlugins.Contains(oPlugin.Name))
                moPlugins.Remove(oPlugin.Name);
        }
        #endregion


        protected virtual bool IsOkToAddElement(IPluginElement element)
        {
            // For provider "Menu", elements marked "*" or "Menu" pass this test and any other
            // provider value is rejected.
            bool bOK = (element.PluginProvider == "*" || element.PluginProvider == msProvider);
            if (bOK)
                bOK = element.InsertElement;

            if (bOK)
            if (element.Conditions.Count > 0)
            {
                // An element with conditions is rejected when the parent control is not on a form.
                if (((Control)this.ParentObject).FindForm() != null)
                    {
                    //HackingNote(not here but in every parent that calls this method):
                    //the form should implement the IFormHandler as specs say. But Microsoft doesn't provide a Form base class that does.
                        Type T = typeof(IFormHandler);
                        // Conditions are evaluated only when the form implements IFormHandler;
                        // otherwise bOK keeps its earlier true value.
                        if (T.IsAssignableFrom(((Control)this.ParentObject).FindForm().GetType()))
                            bOK = element.Conditions.ConditionsAreMet(GetFormHandler(this.ParentObject));             
                    }
                else
                    {
                        bOK = false;
                    }
            }
            return bOK;
        }
        protected IFormHandler GetFormHandler(object ParentObject)
        {
            // The cast throws if the form does not implement IFormHandler, which is why
            // IsOkToAddElement checks the type first.
            Form oForm = ((Control)ParentObject).FindForm();
            return  (IFormHandler)oForm;
        }
     }
}
