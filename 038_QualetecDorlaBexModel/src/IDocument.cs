/*
 * Stored file: name and description, owner Id, file name and extension, and content as raw bytes.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IDocument : IDomainObject
    {
        string DocumentName { get; set; }
        Guid OwnerId { get; set; }
        string Description { get; set; }
        string FileExtension { get; set; }
        string FileName { get; set; }
        byte[] Content { get; set; }
    }
}
