/*
 * Declares a security group with a name, a description and an IsActive flag.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface ISecurityGroup : IDomainObject
    {
        string Name { get; set; }
        string Description { get; set; }
        bool IsActive { get; set; }
    }
}
