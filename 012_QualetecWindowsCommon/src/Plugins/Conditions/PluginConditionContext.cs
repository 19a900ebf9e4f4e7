#region Using directives

using System;
using System.Collections.Generic;
using Qualetec.Windows;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Conditions;

#endregion

namespace Qualetec.Windows.Common.Plugins.Conditions
{
    /// <summary>
    /// This is an implementation of the plugin condition class adding a new further condition
    /// by using the FormContext enum which included such views as Add, Edit etc. This condition 
    /// will be used by the main system to check the condition enabling the plugin feature when 
    /// required.
    /// </summary>
    public class PluginConditionContext : PluginCondition
    {
        /// <summary>
        /// Enum to define the plugin choice.. this provides the developer with a feature to say
        /// when the plugin should be enabled... whatthe allowable context or the disallowable contexts 
        /// </summary>
        public enum ContextCheckType
        {
            AcceptableContexts,
            UnAcceptableContexts,
            AnyEntity = AcceptableContexts,
            AnyFormMode = AcceptableContexts
        }

        private FormMode[] _ContextToCheck;

        private ContextCheckType _ContextType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="checkType">Accaptble or unacceptable</param>
        /// <param name="contexts">List of forms contexts</param>
        public PluginConditionContext(ContextCheckType checkType, params FormMode[] contexts)
        {
            _ContextType = checkType;
            _ContextToCheck = contexts;
        }

        /// <summary>
        /// Main method requried by the plugin condition class. Check the condtion and returns true
        /// if the plugin meets conditon to reach its YIELD point
        /// </summary>
        /// <param name="formHandler"></param>
        /// <returns></returns>
        public override Boolean ConditionIsMet(IFormHandler formHandler)
        {
            Boolean result = false;

            // If we are looking for a Unacceptable context the result is set to true and is checked agoisnt all the 
            // contexts required if any of the contexts match we just change the result to false... 
            if (_ContextType == ContextCheckType.UnAcceptableContexts)
            {
                result = true;
            }

            // depending on if i am checking for acceptablity or unacceptablity the result is docuted 
            // accordingly
            foreach (FormMode context in _ContextToCheck)
            {
                if ((formHandler as IView).FormMode == context)
                {
                    result = _ContextType == ContextCheckType.AcceptableContexts;
                    break;
                }
            }

            return result;
        }
       
    }
}
