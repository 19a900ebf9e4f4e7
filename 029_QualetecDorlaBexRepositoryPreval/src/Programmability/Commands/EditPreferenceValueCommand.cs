/*
 * Prevalence command that looks up the stored preference value by the captured object's Id and
 * applies the edit to it with Helper.Convert, returning true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;


namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class EditPreferenceValueCommand : ICommand
    {
        private IPreferenceValue obj;
        public EditPreferenceValueCommand(IPreferenceValue obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;
            var pref = theSystem.PreferenceValues[obj.Id];

            if (pref==null)
            {
                // An unknown Id raises ArgumentException, not RecordNotFoundException.
                throw new ArgumentException("PreferenceValue not found");
            }

            Helper.Convert(obj, pref);

            return true;
        }
    }
}
