/*
 * Registers the Make form with the shared form-holder base through a fixed GUID and the display
 * name Make.
 */
using System;

using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Manager.Vehicle
{
    public class MakeFormHolder : FormHolder
    {
        public MakeFormHolder() : base(Guid.Parse("8F42CD85-71F7-4716-B2EC-0B2A2135CAC8"))
        {
            FormName = "Make";
        }       
        
    }
}
