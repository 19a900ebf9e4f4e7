/*
 * Serializable category holding only a name. The 255-character limit is checked only by a
 * DataAnnotations validator, and with no Required attribute a null name passes it.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class ItemCategory : DomainObject, IItemCategory
    {
        private string _categoryName;

        [StringLength(255)]
        public string CategoryName
        {
            get
            {
                return _categoryName;
            }
            set
            {
                _categoryName = value;
            }
        }
    }
}
