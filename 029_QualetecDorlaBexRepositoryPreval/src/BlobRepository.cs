/*
 * Stores blobs through add, update and delete commands and finds them by owner and id. FindBlob
 * turns the request into a dynamic Query of criteria and hands it to the base ExecuteQuery.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class BlobRepository : PrevalenceRepository<IBlob>, IBlobRepository
    {
        public BlobRepository(PrevalenceEngine context) : base(context) { }

        protected override ICommand CreateInsertCommand(IBlob obj)
        {
            return new AddBlobCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IBlob obj)
        {
            return new UpdateBlogCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IBlob obj)
        {
            return new DeleteBlobCommand(obj);
        }

        public override IQueryable<IBlob> Find()
        {
            return QualetecContext.Blobs.AsQueryable();
        }

        #region IBlobRepository Members

        /// <summary>
        /// Finds the BLOB.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public QueryResult<IBlob> FindBlob(FindBlobRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        #endregion

        /// <summary>
        /// Criteria are appended in order, with an AndAlso entry placed before a criterion only
        /// when one already exists. With both ids set, the list reads OwnerId equals x, AndAlso, Id
        /// equals y, and an empty Guid adds nothing for its field.
        /// </summary>
        private Query BuildQuery(FindBlobRequest request)
        {
            Query query = new Query();
            // Field holds a property name as a string, so renaming OwnerId or Id on IBlob is not
            // caught by the compiler.
            if (request.OwnerId != Guid.Empty)
                query.AddQuery(new TheCriteria<Guid>(Operator.EqualsTo)
                {
                    Field = "OwnerId",
                    Value = request.OwnerId
                });

            if (request.BlobId != Guid.Empty)
            {
                if (query.Any())
                    query.AddQuery(TheCriteria<string>.AndAlso());
                query.AddQuery(new TheCriteria<Guid>(Operator.EqualsTo)
                {
                    Field = "Id",
                    Value = request.BlobId
                });
            }

            return query;
        }
    }
}
