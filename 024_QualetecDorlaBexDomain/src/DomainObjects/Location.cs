/*
 * Serializable location with a single name, marked required and limited to 255 characters; both
 * rules apply only when a DataAnnotations validator runs.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Location : DomainObject, ILocation
    {
        private string _locationName;

        [Required]
        [StringLength(255)]
        public string LocationName
        {
            get { return _locationName; }
            set { _locationName = value; }
        }
    }
}
