/*
 * Serializable category record with a single CategoryName that notifies on change, plus CreateNew,
 * which assigns a fresh Guid as its Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class ItemCategory : DataTransferObject, IItemCategory
    {
        string _categoryName;

        /// <summary>
        /// StringLength(255) is metadata for validators, so the setter stores longer names too.
        /// </summary>
        [DataMember]
        [StringLength(255)]
        public string CategoryName
        {
            get { return _categoryName; }
            set
            {
                if (_categoryName != value)
                {
                    _categoryName = value;
                    NotifyPropertyChanged("CategoryName");
                }
            }
        }


        public static ItemCategory CreateNew()
        {
            // Only Id is set, so CategoryName starts as null.
            return new ItemCategory()
                {
                    Id = Guid.NewGuid()
                };
        }
    }
}
