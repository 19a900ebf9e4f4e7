/*
 * Stores vehicle models through the prevalence engine. Writes become command objects for the base
 * repository, and Find and All expose the VehicleModels collection. FindVehicleModel turns the
 * request into a criteria Query and runs it through ExecuteQuery.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class VehicleModelRepository : PrevalenceRepository<IVehicleModel>, IVehicleModelRepository
    {
        public VehicleModelRepository(PrevalenceEngine context) : base(context) { }

        protected override ICommand CreateInsertCommand(IVehicleModel obj)
        {
            return new AddVehicleModelCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IVehicleModel obj)
        {
            return new UpdateVehicleModelCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IVehicleModel obj)
        {
            return new DeleteVehicleModelCommand(obj);
        }

        public override System.Linq.IQueryable<IVehicleModel> Find()
        {
            return QualetecContext.VehicleModels.AsQueryable<IVehicleModel>();
        }

        /// <summary>
        /// Same source as Find, with no filtering added.
        /// </summary>
        public System.Linq.IQueryable<IVehicleModel> All()
        {
            return QualetecContext.VehicleModels.AsQueryable<IVehicleModel>();
        }


        public QueryResult<IVehicleModel> FindVehicleModel(FindVehicleModelRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        /// <summary>
        /// If neither the make id nor the model ids are set, the Query is returned with no
        /// criteria.
        /// </summary>
        private Query BuildQuery(FindVehicleModelRequest request)
        {
            Query q = new Query();

            // Filters on MakeId only when VehicleMakeId is not Guid.Empty.
            if (request.VehicleMakeId != Guid.Empty)
                q.AddQuery(new TheCriteria<Guid>() { Field = "MakeId", Value = request.VehicleMakeId });

            if (request.VehicleModelIds != null && request.VehicleModelIds.Any())
            {
                // AndAlso is added only when a make criterion precedes it. A request with both
                // filters gives MakeId, AndAlso, Id; one with only ids gives just the Id
                // criterion.
                if (q.Any())
                    q.AddQuery(TheCriteria<string>.AndAlso());

                // The Guid array is matched against the Id field with Operator.Contains.
                q.AddQuery(new TheCriteria<Guid[]>(Operator.Contains) { Field = "Id", Value = request.VehicleModelIds });
            }

            return q;
        }
    }
}
