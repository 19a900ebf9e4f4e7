/*
 * Declares a privilege with an int PrivilegeId and a Name string.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IPrivilege : IDomainObject
    {
        int PrivilegeId { get; set; }
        string Name { get; set; }
    }
}
