/*
 * Defines two lookup types. CustomListType numbers a list category, and CustomList is one entry
 * with its own number, the number of its category, a description and a system flag. Both rely on
 * attributes for validation, and their setters assign directly with no change tracking.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class CustomListType: DomainObject,ICustomListType
    {
        private int _customListTypeId;
        private String _description;

        [IntRequired]
        public int CustomListTypeId
        {
            get { return _customListTypeId; }
            set{_customListTypeId=value;}
        }

        /// <summary>
        /// Required with AllowEmptyStrings false rejects null, empty and whitespace-only text, and
        /// StringLength caps the text at 255 characters.
        /// </summary>
        [StringLength(255),Required(AllowEmptyStrings=false)]
        public String Description
        {
            get { return _description; }
            set{_description=value;}
        }
    }

    [Serializable]
    public class CustomList : DomainObject, ICustomList
    {
        private int _customListId;
        private int _customListTypeId;
        private String _description;
        private bool _isSystem;

        [IntRequired]
        public int CustomListId
        {
            get { return _customListId; }
            set { _customListId = value; }
        }

        [IntRequired]
        public int CustomListTypeId
        {
            get { return _customListTypeId; }
            set{_customListTypeId=value;}
        }

        [StringLength(255), Required(AllowEmptyStrings = false)]
        public String Description
        {
            get { return _description; }
            set{_description=value;}
        }

        /// <summary>
        /// IsSystem carries no validation attribute and starts out false.
        /// </summary>
        public bool IsSystem
        {
            get { return _isSystem; }
            set { _isSystem = value; }
        }
    }
}
