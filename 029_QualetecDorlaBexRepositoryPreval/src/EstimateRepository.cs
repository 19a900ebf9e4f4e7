/*
 * Abstract base for estimate repositories: it only passes the engine to the generic prevalence
 * repository and fixes the key as "Estimate".
 */
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public abstract class EstimateRepository : PrevalenceRepository<IEstimate>, IEstimateRepository
    {
        public EstimateRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        {}

        protected override string GetKey()
        {
            return "Estimate";
        }
    }
}
