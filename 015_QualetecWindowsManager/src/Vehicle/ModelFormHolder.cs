/*
 * Registers the Model form with the shared form-holder base through a fixed GUID and the display
 * name Model.
 */
using System;

using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Manager.Vehicle
{
    public class ModelFormHolder : FormHolder
    {

        public ModelFormHolder()
            : base(Guid.Parse("BE3A6962-D703-4241-B3AF-F663AEF4026B"))
        {
            FormName = "Model";
        }

    }
}
