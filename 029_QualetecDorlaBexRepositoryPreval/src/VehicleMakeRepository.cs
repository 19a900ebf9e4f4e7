/*
 * Stores vehicle makes through the prevalence engine. Writes are wrapped as commands for the base
 * repository, and Find and All both return the VehicleMakes collection as a queryable.
 * FindVehicleMake turns the request into a criteria Query and runs it through ExecuteQuery.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class VehicleMakeRepository : PrevalenceRepository<IVehicleMake>, IVehicleMakeRepository
    {
        public VehicleMakeRepository(PrevalenceEngine context) : base(context) { }

        protected override ICommand CreateInsertCommand(IVehicleMake obj)
        {
            return new AddVehicleMakeCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IVehicleMake obj)
        {
            return new UpdateVehicleMakeCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IVehicleMake obj)
        {
            return new DeleteVehicleMakeCommand(obj);
        }

        public override System.Linq.IQueryable<IVehicleMake> Find()
        {
            return QualetecContext.VehicleMakes.AsQueryable<IVehicleMake>();
        }

        /// <summary>
        /// Same source as Find, with no filtering added.
        /// </summary>
        public System.Linq.IQueryable<IVehicleMake> All()
        {
            return QualetecContext.VehicleMakes.AsQueryable<IVehicleMake>();
        }

        public QueryResult<IVehicleMake> FindVehicleMake(FindVehicleMakeRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        /// <summary>
        /// Adds an Id criterion with Operator.Contains only when ids are given; a null or empty
        /// list leaves the Query without criteria.
        /// </summary>
        private Query BuildQuery(FindVehicleMakeRequest request)
        {
            Query q = new Query();

            if (request.VehicleMakeIds != null && request.VehicleMakeIds.Any())
                q.AddQuery(new TheCriteria<Guid[]>(Operator.Contains) { Field = "Id", Value = request.VehicleMakeIds });

            return q;
        }
    }
}
