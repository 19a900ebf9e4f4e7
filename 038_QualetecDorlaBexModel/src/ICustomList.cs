/*
 * Entry of a custom list, linked to its list type by CustomListTypeId, with an IsSystem flag.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface ICustomList : IDomainObject
    {
        int CustomListId { get; set; }
        int CustomListTypeId { get; set; }
        string Description { get; set; }
        bool IsSystem { get; set; }
    }
}
