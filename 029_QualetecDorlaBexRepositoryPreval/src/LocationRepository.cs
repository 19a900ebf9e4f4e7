/*
 * Stores locations and finds them by id. The factory overrides wrap a location in its add, update
 * or delete command, and Find exposes the context's Locations collection. FindLocation builds a
 * Query that the base class's ExecuteQuery runs.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Linq;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class LocationRepository : PrevalenceRepository<ILocation>, ILocationRepository
    {
        public LocationRepository(PrevalenceEngine context) : base(context){}

        protected override ICommand CreateInsertCommand(ILocation obj)
        {
            return new AddLocationCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ILocation obj)
        {
            return new UpdateLocationCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(ILocation obj)
        {
            return new DeleteLocationCommand(obj);
        }

        public override IQueryable<ILocation> Find()
        {
            return this.QualetecContext.Locations.AsQueryable();
        }

        public QueryResult<ILocation> FindLocation(FindLocationRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        /// <summary>
        /// The query always carries the request's paging. An Id criterion is added only when
        /// LocationId is not Guid.Empty, so an empty id adds no criterion.
        /// </summary>
        private Query BuildQuery(FindLocationRequest request)
        {
            Query query = new Query();
            query.Paging = request.Paging;

            if (request.LocationId != Guid.Empty)
            {
                query.AddQuery(new TheCriteria<Guid>()
                {
                    Field = "Id",
                    Value = request.LocationId
                });
            }

            return query;
        }
    }
}
