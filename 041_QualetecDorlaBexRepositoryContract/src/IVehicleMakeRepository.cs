/*
 * Declares the vehicle make repository contract: two IQueryable roots over IVehicleMake plus a
 * FindVehicleMakeRequest lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IVehicleMakeRepository : IUnitOfWorkRepository
    {
        IQueryable<IVehicleMake> Find();
        IQueryable<IVehicleMake> All();
        QueryResult<IVehicleMake> FindVehicleMake(FindVehicleMakeRequest request);
    }
}
