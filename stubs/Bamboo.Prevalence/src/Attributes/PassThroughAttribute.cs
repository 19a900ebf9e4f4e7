// Small stand-in for the Bamboo.Prevalence library, written for this project.
using System;

namespace Bamboo.Prevalence.Attributes
{
    /// <summary>Marker only: this stand-in makes no proxy, so nothing reads it.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class PassThroughAttribute : Attribute
    {
    }
}
