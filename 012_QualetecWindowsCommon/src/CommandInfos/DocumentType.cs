/*
 * Two document choices: all documents, or image documents only.
 */
namespace Qualetec.Windows.Common.CommandInfos
{
    public enum DocumentType
    {
        All,
        ImageOnly
    }
}
