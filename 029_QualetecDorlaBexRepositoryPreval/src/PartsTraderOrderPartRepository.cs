/*
 * Repository over the PartsTraderOrderParts collection of the prevalent system held by the
 * PrevalenceEngine given to the constructor. Reads are LINQ queries over that in-memory
 * collection. Inserts are AddPartsTraderOrderPart command objects built from the given part.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class PartsTraderOrderPartRepository : PrevalenceRepository<IPartsTraderOrderPart>, IPartsTraderOrderPartRepository
    {
        public PartsTraderOrderPartRepository(PrevalenceEngine context) :
            base(context)
        {

        }

        /// <summary>
        /// Same result as Find: every stored part, with no filter applied.
        /// </summary>
        public IQueryable<IPartsTraderOrderPart> All()
        {
            return this.Find();
        }

        public override IQueryable<IPartsTraderOrderPart> Find()
        {
            return this.QualetecContext.PartsTraderOrderParts.AsQueryable();
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IPartsTraderOrderPart obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Wraps the part in a command object instead of changing the collection here.
        /// </summary>
        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IPartsTraderOrderPart obj)
        {
            return new AddPartsTraderOrderPart(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IPartsTraderOrderPart obj)
        {
            throw new NotImplementedException();
        }
    }
}
