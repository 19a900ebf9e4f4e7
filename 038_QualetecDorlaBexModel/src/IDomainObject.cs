/*
 * Base of the model records: a Guid Id, the key the repository commands look up, plus creation and
 * update stamps.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IDomainObject
    {
        Guid Id { get; set; }
        DateTime CreatedDate { get; set; }
        Guid CreatedBy { get; set; }
        DateTime UpdatedDate { get; set; }
        Guid UpdatedBy { get; set; }
    }
}
