// Small stand-in for the Bamboo.Prevalence library, written for this project.
namespace Bamboo.Prevalence
{
    /// <summary>A change to the prevalent system; journaled before it runs, replayed on recovery.</summary>
    public interface ICommand
    {
        object Execute(object system);
    }
}
