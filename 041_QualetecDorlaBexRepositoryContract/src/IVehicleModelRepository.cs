/*
 * Declares the vehicle model repository contract: two IQueryable roots over IVehicleModel plus a
 * FindVehicleModelRequest lookup returning a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IVehicleModelRepository : IUnitOfWorkRepository
    {
        IQueryable<IVehicleModel> Find();
        IQueryable<IVehicleModel> All();
        QueryResult<IVehicleModel> FindVehicleModel(FindVehicleModelRequest request);
    }
}
