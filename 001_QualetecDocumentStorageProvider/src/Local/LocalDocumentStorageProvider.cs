/*
 * Stores documents as files in one local folder, created on construction if absent. Each operation
 * resolves the name through GetDocumentPath, which keeps results inside that folder, then calls
 * the matching System.IO.File method.
 */
using System;
using System.IO;

namespace Qualetec.Document.StorageProvider.Local
{
    public class LocalDocumentStorageProvider : IDocumentStorageProvider
    {
        private string _path;

        public LocalDocumentStorageProvider(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                // Empty or whitespace-only paths also raise ArgumentNullException.
                throw new ArgumentNullException("path");
            }

            if (!Directory.Exists(path))
            {
                CreateDocumentStoragePath(path);
            }

            _path = path;
        }

        public byte[] Download(string documentName)
        {
            return System.IO.File.ReadAllBytes(GetDocumentPath(documentName));
        }

        public void Upload(string documentName, byte[] data)
        {
            System.IO.File.WriteAllBytes(GetDocumentPath(documentName), data);
        }

        public void Delete(string documentName)
        {
            System.IO.File.Delete(GetDocumentPath(documentName));
        }

        private string GetDocumentPath(string documentName)
        {
            string basePath = Path.GetFullPath(_path);
            // Adding the trailing separator stops the prefix check from accepting a sibling
            // folder: base /data would otherwise match /data2/x.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            // GetFullPath collapses '..' segments, so ../x resolves outside base and fails the
            // check below; a rooted name replaces base in Combine and fails too.
            string fullPath = Path.GetFullPath(Path.Combine(basePath, documentName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Document name must refer to a file inside the storage folder.", "documentName");
            }

            return fullPath;
        }

        private void CreateDocumentStoragePath(string path)
        {
            Directory.CreateDirectory(path);
        }
    }
}
