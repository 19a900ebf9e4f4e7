/*
 * Declares the number setting repository contract, whose single query root yields the concrete
 * domain NumberSetting type.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface INumberSettingRepository : IUnitOfWorkRepository
    {
        IQueryable<Domain.DomainObjects.NumberSetting> Find();
    }
}
