/*
 * Declares a note tied to an OwnerId Guid, with an optional entry date, a subject and a byte-array
 * description.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface INote : IDomainObject
    {
        Guid OwnerId { get; set; }
        DateTime? DateEntered { get; set; }
        string Subject { get; set; }
        byte[] Description { get; set; }
    }
}
