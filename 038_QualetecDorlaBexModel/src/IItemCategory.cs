/*
 * Declares an item category that carries only a CategoryName string.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IItemCategory : IDomainObject
    {
        string CategoryName { get; set; }
    }
}
