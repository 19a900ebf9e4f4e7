/*
 * Stores custom list types in the prevalence system: each insert, update or delete is wrapped in
 * the matching custom-list-type command for the base repository, and Find exposes the context's
 * CustomListTypes as a queryable.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class CustomListTypeRepository : PrevalenceRepository<ICustomListType>, ICustomListTypeRepository
    {
        public CustomListTypeRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        {
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(ICustomListType obj)
        {
            return new AddCustomListTypeCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(ICustomListType obj)
        {
            return new UpdateCustomListTypeCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(ICustomListType obj)
        {
            return new DeleteCustomListTypeCommand(obj);
        }

        /// <summary>
        /// No request-based search exists here, so callers compose their own filters on this
        /// queryable.
        /// </summary>
        public override IQueryable<ICustomListType> Find()
        {
            return QualetecContext.CustomListTypes.AsQueryable();
        }
    }
}
