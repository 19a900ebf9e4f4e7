/*
 * Applies an edited number setting to the stored one. Settings are matched by Key rather than by
 * Id, and an unknown key raises RecordNotFoundException.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{


    [System.Serializable]
    public class UpdateNumberSettingCommand : ICommand
    {
        private NumberSetting obj;
        public UpdateNumberSettingCommand(NumberSetting obj)
        {
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            // Keys compare ignoring case under the invariant culture, so "ABC" and "abc" select
            // the same setting. The first match wins.
            NumberSetting item = (system as DorlaBexSystem).Numbers.FirstOrDefault(n => n.Key.Equals(obj.Key, StringComparison.InvariantCultureIgnoreCase));
            if (item == null)
                throw new RecordNotFoundException("Number setting");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
