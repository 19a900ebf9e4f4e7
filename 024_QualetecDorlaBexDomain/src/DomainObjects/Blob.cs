/*
 * Stores raw bytes for the object whose Guid is OwnerId; Content reads and writes the _context
 * field and keeps the caller's array itself.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Blob : DomainObject, IBlob
    {
        private Guid _ownerId;
        private byte[] _context;

        public Guid OwnerId { get { return _ownerId; } set { _ownerId = value; } }

        public byte[] Content { get { return _context; } set { _context = value; } }

    }
}
