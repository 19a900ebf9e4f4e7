/*
 * Serializable preference definition with a required name, a title, a description, an int type and
 * an optional parent preference id, so preferences can form a hierarchy.
 */
using System;
using Bamboo.Prevalence;
using Bamboo.Prevalence.Attributes;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Preference : DomainObject, IPreference
    {
        private string _name;
        private string _title;
        private string _description;
        private int _preferenceType;
        private Guid? _preferenceParentId;

        /// <summary>
        /// Null for a preference with no parent; nothing here checks that the id refers to an
        /// existing preference or that no cycle forms.
        /// </summary>
        public Guid? PreferenceParentId
        {
            get { return _preferenceParentId; }
            set { _preferenceParentId = value; }
        }

        /// <summary>
        /// Required and at most 100 characters when validated; the setter itself accepts anything.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        [StringLength(100)]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [StringLength(255)]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public int PreferenceType
        {
            get { return _preferenceType; }
            set { _preferenceType = value; }
        }
    }
}
