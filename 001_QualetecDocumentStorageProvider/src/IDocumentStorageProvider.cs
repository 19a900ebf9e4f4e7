/*
 * Contract for storing, fetching and removing byte-array documents keyed by name.
 */
namespace Qualetec.Document.StorageProvider
{
    public interface IDocumentStorageProvider
    {
        void Upload(string documentName, byte[] data);
        byte[] Download(string documentName);
        void Delete(string documentName);
    }
}
