/*
 * Repository for payment terms kept in the prevalent system. Writes map to add, edit and delete
 * command objects. Reads either return the whole PaymentTerms collection or go through
 * ExecuteQuery with the nested FindPaymentTermQuery. That command gives its base class a criteria
 * Query and a source collection read from the system it is executed against.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
	public class PaymentTermRepository : PrevalenceRepository<IPaymentTerm>, IPaymentTermRepository
	{
        public PaymentTermRepository(PrevalenceEngine context) :
            base(context) 
		{
			
		}

        /// <summary>
        /// Returns every term with no filter, reading the collection directly.
        /// </summary>
        public IQueryable<IPaymentTerm> All()
		{
			return this.QualetecContext.PaymentTerms.AsQueryable();
		}

        public QueryResult<IPaymentTerm> FindPaymentTerm(FindPaymentTermRequest request)
        {
            return ExecuteQuery(new FindPaymentTermQuery(request));
        }

        class FindPaymentTermQuery : QueryCommand<IPaymentTerm>
        {
            public FindPaymentTermQuery(FindPaymentTermRequest request)
                : base(null)
            {
                // The criteria are fixed when the command is created, and the command keeps no
                // reference to the request afterwards.
                this.Query = BuildQuery(request);
            }

            private Query BuildQuery(FindPaymentTermRequest request)
            {
                var q = new Query();

                // Guid.Empty means no filter, which leaves the Query with no criteria.
                if (request.Id != Guid.Empty)
                {
                    q.AddQuery(new TheCriteria<Guid>(Operator.EqualTo)
                    {
                        Field = "Id",
                        Value = request.Id,
                    });
                }

                return q;
            }

            /// <summary>
            /// Reads from QualetecSystem, the system given at execution, not from the repository's
            /// QualetecContext used by the outer Find.
            /// </summary>
            protected override IQueryable<IPaymentTerm> Find()
            {
                return QualetecSystem.PaymentTerms.AsQueryable();
            }
        }

        #region IPaymentTermRepository Members

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IPaymentTerm obj)
        {
            return new AddPaymentTermCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IPaymentTerm obj)
        {
            return new EditPaymentTermCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IPaymentTerm obj)
        {
            return new DeletePaymentTermCommand(obj);
        }

        public override IQueryable<IPaymentTerm> Find()
        {
            return QualetecContext.PaymentTerms.AsQueryable();
        }
        #endregion
    }
}
