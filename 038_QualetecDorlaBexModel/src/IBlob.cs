/*
 * Binary content kept against its owner's Id, OwnerId.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IBlob : IDomainObject
    {
        Guid OwnerId { get; set; }
        byte[] Content { get; set; }
    }
}
