/*
 * Custom list type: an integer id beside the Guid Id, plus a description.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface ICustomListType : IDomainObject
    {
        int CustomListTypeId { get; set; }
        string Description { get; set; }
    }
}
