/*
 * Contract for a data update step run through Execute.
 */
namespace Qualetec.DorlaBex.Repository.Loader
{
    public interface IDataUpdater
    {
        void Execute();
    }
}
