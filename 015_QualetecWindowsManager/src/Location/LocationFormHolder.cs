/*
 * Registers the location form with the form-holder base under a fixed GUID and sets no display
 * name.
 */
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.Location
{
    public class LocationFormHolder : FormHolder
    {
        public LocationFormHolder()
            : base(Guid.Parse("9B024576-6DDF-438B-AAB6-22E1AA2B904A"))
        {
        }
    }
}
