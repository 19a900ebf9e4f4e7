/*
 * Stores a file for the object whose Guid is OwnerId: a display name, a description, the file name
 * and extension, and the raw bytes. Every setter assigns directly, so nothing is tracked, and no
 * attribute limits any length.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Document : DomainObject, IDocument
    {
        private string _documentName;
        private Guid _ownerId;
        private String _description;
        private String _fileExtension;
        private String _fileName;
        private byte[] _content;

        public String DocumentName
        {
            get { return _documentName; }
            set { _documentName = value; }
        }
        
        public Guid OwnerId 
        {
            get { return _ownerId; } 
            set { _ownerId = value; }
        }

        public String Description 
        {
            get { return _description; }
            set { _description = value; }
        }

        public string FileExtension 
        {
            get { return _fileExtension; } 
            set { _fileExtension = value; } 
        }

        public string FileName 
        {
            get { return _fileName; } 
            set { _fileName = value; } 
        }

        /// <summary>
        /// Reading Content returns the stored array itself, so writing into that array changes this
        /// object's data.
        /// </summary>
        public byte[] Content 
        {
            get { return _content; } 
            set { _content = value; } 
        }

    }
}
