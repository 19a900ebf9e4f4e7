/*
 * Serializable value attached to a preference by its Guid, with a description and the value
 * itself.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class PreferenceValue : DomainObject, IPreferenceValue
    {
        private Guid _preferenceId;
        private string _preferenceDescription;
        private object _value;

        public Guid PreferenceId
        {
            get { return _preferenceId; }
            set { _preferenceId = value; }
        }
        
        [StringLength(255)]
        public string PreferenceDescription
        {
            get { return _preferenceDescription; }
            set { _preferenceDescription = value; }
        }

        /// <summary>
        /// Typed as object, so any value fits; value types are boxed, and callers must cast back to
        /// the type they stored.
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
