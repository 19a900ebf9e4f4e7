// Small stand-in for the Bamboo.Prevalence library, written for this project.
using System;

namespace Bamboo.Prevalence
{
    public static class PrevalenceActivator
    {
        /// <summary>Opens (creating if missing) the folder and recovers the system from it.
        /// No proxy is made: PrevalentSystem is the live object.</summary>
        public static PrevalenceEngine CreateTransparentEngine(Type systemType, string prevalenceBase)
        {
            return new PrevalenceEngine(systemType, prevalenceBase);
        }
    }
}
