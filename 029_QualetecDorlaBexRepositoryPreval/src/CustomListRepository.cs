/*
 * Stores and searches custom lists in the prevalence system. Inserts, updates and deletes become
 * Add, Update and Delete custom-list commands for the base repository, and new keys come from an
 * integer number generator. FindCustomList wraps the request in a private query command. That
 * command's Execute filters the system's custom lists by type and by id, optionally pages them,
 * and returns the page together with the row count taken before paging.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class CustomListRepository : PrevalenceRepository<ICustomList>, ICustomListRepository
    {
        public CustomListRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        {
        }

        /// <summary>
        /// Gives this repository an IntNumberGenerator built on the same engine the repository was
        /// constructed with.
        /// </summary>
        protected override INumberGenerator<string> CreateNumberGenerator(Bamboo.Prevalence.PrevalenceEngine context)
        {
            return new IntNumberGenerator(context);
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(ICustomList obj)
        {
            return new AddCustomListCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(ICustomList obj)
        {
            return new UpdateCustomListCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(ICustomList obj)
        {
            return new DeleteCustomListCommand(obj);
        }

        /// <summary>
        /// Reads custom lists through the repository's context, whereas the nested query reads
        /// through the system handed to its Execute.
        /// </summary>
        public override IQueryable<ICustomList> Find()
        {
            return QualetecContext.CustomList.AsQueryable();
        }

        protected override string GetKey()
        {
            return "CustomList";
        }

        public QueryResult<ICustomList> FindCustomList(FindCustomListRequest request)
        {
            return ExecuteQuery(new FindCustomListQuery(request));
        }

        /// <summary>
        /// Does all its filtering in its own Execute, so it passes a null Query to the base class.
        /// </summary>
        private class FindCustomListQuery : QueryCommand<ICustomList>
        {
            private FindCustomListRequest request;

            public FindCustomListQuery(FindCustomListRequest request)
                : base(null)
            {
                this.request = request; 
            }

            public override object Execute(object system)
            {
                // Find reads QualetecSystem, so it has to be assigned here before the first filter
                // is built.
                this.QualetecSystem = system as DorlaBexSystem;
                var list = Find();
                var paging = request.Paging;
                int totalRow = 0;

                // A type id of zero or below applies no type filter.
                if (request.CustomListTypeId > 0)
                {
                    list = list.Where(q => q.CustomListTypeId == request.CustomListTypeId);
                }


                if (request.CustomListId != null)
                {
                    list = list.Where(q => q.CustomListId == request.CustomListId.Value);
                }


                // The count is taken after filtering but before Skip/Take, so TotalRows is the
                // full number of matches. For example, 25 matching lists with Skip 20 and Take 10
                // give 5 records and TotalRows 25. Without paging, every match is returned and
                // TotalRows stays 0.
                if (paging != null)
                {
                    totalRow = list.Count();

                    list = list
                    .Skip(paging.Skip)
                    .Take(paging.Take);
                }

                var result = new QueryResult<ICustomList>()
                {
                    Records = list,
                    TotalRows = totalRow
                };
                return result;
            }

            protected override IQueryable<ICustomList> Find()
            {
                return QualetecSystem.CustomList.AsQueryable();
            }
        }
    }
}
