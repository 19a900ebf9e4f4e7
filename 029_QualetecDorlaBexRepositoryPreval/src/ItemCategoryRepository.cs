/*
 * Stores and searches item categories through the prevalence repository base. The factory
 * overrides wrap a category in its add, update or delete command, and Find exposes the context's
 * ItemCategories collection. FindCategory turns a request into a Query made of field criteria plus
 * the request's paging, and the base class's ExecuteQuery then runs that query.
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
    public class ItemCategoryRepository : PrevalenceRepository<IItemCategory>, IItemCategoryRepository
    {
        public ItemCategoryRepository(PrevalenceEngine context) : base(context){}

        protected override ICommand CreateInsertCommand(IItemCategory obj)
        {
            return new AddCategoryCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IItemCategory obj)
        {
            return new UpdateCategoryCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IItemCategory obj)
        {
            return new DeleteCategoryCommand(obj);
        }

        public override IQueryable<IItemCategory> Find()
        {
            return QualetecContext.ItemCategories.AsQueryable();
        }

        public QueryResult<IItemCategory> FindCategory(FindCategoryRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        /// <summary>
        /// A request field adds a criterion only when it is set. A non-empty CategoryId matches Id.
        /// Description adds a Contains match on CategoryName, and ExactCategoryName adds a plain
        /// match on the same field; both values are sent lowercased. For example, Description
        /// "Tool" with nothing else yields one Contains criterion with value "tool". A request with
        /// every field empty yields a query with no criteria that carries only the paging.
        /// </summary>
        private Query BuildQuery(FindCategoryRequest request)
        {
            Query query = new Query();
            query.Paging = request.Paging;

            if (request.CategoryId != Guid.Empty)
            {
                query.AddQuery(new TheCriteria<Guid>()
                {
                    Field = "Id",
                    Value = request.CategoryId
                });
            }
            if (!string.IsNullOrEmpty(request.Description))
            {
                query.AddQuery(new TheCriteria<string>(Operator.Contains)
                {
                    Field = "CategoryName",
                    Value = request.Description.ToLower()
                });
            }
            if (!string.IsNullOrEmpty(request.ExactCategoryName))
            {
                query.AddQuery(new TheCriteria<string>()
                {
                    Field = "CategoryName",
                    Value = request.ExactCategoryName.ToLower()
                });
            }
            return query;
        }
    }
}
