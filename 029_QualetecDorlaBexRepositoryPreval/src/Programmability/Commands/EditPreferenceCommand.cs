/*
 * Prevalence command that applies an edited preference onto the stored preference with the same Id
 * through Helper.Convert, returning true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;


namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class EditPreferenceCommand : ICommand
    {
        private IPreference obj;
        public EditPreferenceCommand(IPreference obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;
            var pref = theSystem.Preferences[obj.Id];
            if (pref == null)
                throw new ArgumentException("Preference not found: " + obj.Id);

            Helper.Convert(obj, pref);
            
            return true;
        }
    }
}
