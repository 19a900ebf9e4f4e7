// Small stand-in for the Bamboo.Prevalence library, written for this project.
namespace Bamboo.Prevalence
{
    /// <summary>A read of the prevalent system; not journaled.</summary>
    public interface IQuery
    {
        object Execute(object system);
    }
}
