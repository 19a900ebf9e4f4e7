/*
 * Base for the domain types: gives each new instance a fresh Guid Id, holds created/updated
 * stamps, and records the first value replaced for any property whose setter calls Set.
 * GetModifiedMembers turns those records into ModifiedMemberInfo items, and ResetObjectState drops
 * them so tracking starts over. The record dictionary is NonSerialized, so a deserialized object
 * starts with no recorded changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using System.Reflection;


namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable()]
    public class DomainObject:IDomainObject, ITrackable
    {
        private Guid _id;
        private DateTime _createdDate;
        private DateTime _updatedDate;
        private Guid _createdBy;
        private Guid _updatedBy;

        [NonSerialized]
        private Dictionary<string, object> _trackChanges;

        public DomainObject()
        {
            Id = Guid.NewGuid();
        }

        [Key, GuidRequired]
        public Guid Id
        {
            get { return _id; }
            set{_id=value;}
        }

        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set{_createdDate=value;}
        }

        public Guid CreatedBy
        {
            get { return _createdBy; }
            set{_createdBy=value;}
        }

        public DateTime UpdatedDate
        {
            get { return _updatedDate; }
            set{_updatedDate=value;}
        }

        public Guid UpdatedBy
        {
            get { return _updatedBy; }
            set{_updatedBy=value;}
        }

        /// <summary>
        /// For example, if _name is "A", setting "B" stores "A" under the property name and assigns
        /// "B". Setting "C" afterwards keeps "A" as the recorded value. Setting "A" again leaves
        /// the entry in place, so the member still reports as modified. propertyName must match the
        /// public property name exactly, because GetCurrentValue looks it up by reflection.
        /// </summary>
        protected void Set<TValue>(ref TValue originalValue, TValue proposedValue, string propertyName)
        {
            var a = default(TValue);
            var b =default( TValue);

            a = originalValue;
            b = proposedValue;

            if (!TheSame(a, b))
            {
                TrackeChanges(propertyName, originalValue);
                originalValue = proposedValue;
            }
        }

        private void TrackeChanges(string propertyName, object value)
        {
            if (_trackChanges == null)
                _trackChanges = new Dictionary<string, object>();

            if (_trackChanges.ContainsKey(propertyName))
            {
                return;//do not want the original value replaced.
            }

            _trackChanges.Add(propertyName, value);
        }

        /// <summary>
        /// Two nulls count as equal and a single null as different. Otherwise the virtual Equals of
        /// the first value decides, so a reference type without an Equals override compares by
        /// identity.
        /// </summary>
        private bool TheSame(object a, object b)
        {
            if (a == null && b == null)
                return true;

            if (a == null)
                return false;

            if (b == null)
                return false;

            return a.Equals(b);
        }

        List<IModifiedMemberInfo> DorlaBex.Model.ITrackable.GetModifiedMembers()
        {
            if (_trackChanges == null)
                return new List<IModifiedMemberInfo>();

            // Each item gets the property name, the value now on the object, and the value first
            // recorded for that property.
            return _trackChanges.Select(t => (IModifiedMemberInfo)new ModifiedMemberInfo(t.Key, GetCurrentValue(t.Key), t.Value)).ToList();
        }

        /// <summary>
        /// GetProperty returns null for a name that matches no public property, so a mismatched
        /// name passed to Set fails here at GetValue.
        /// </summary>
        private object GetCurrentValue(string propertyName)
        {
            return GetType().GetProperty(propertyName).GetValue(this, null);
        }

        void DorlaBex.Model.ITrackable.ResetObjectState()
        {
            _trackChanges = null;
        }
    }
}
