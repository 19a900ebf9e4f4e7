using System;

namespace Qualetec.Windows.Common.Attributes
{
    /// <summary>
    /// Names a form's title and the builder that creates it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AutoFormSettingsAttribute : Attribute
    {
        public string Title { get; set; }

        public Type FormBuilder { get; set; }
    }
}
