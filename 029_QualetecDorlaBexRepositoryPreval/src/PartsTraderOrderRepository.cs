/*
 * Repository over the PartsTraderOrders collection of the prevalent system reached through the
 * PrevalenceEngine. Queries read the in-memory collection directly. Inserts and updates become
 * AddPartsTraderOrder and UpdatePartsTraderOrder command objects built from the given order.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
	public class PartsTraderOrderRepository : PrevalenceRepository<IPartsTraderOrder>, IPartsTraderOrderRepository
	{
		public PartsTraderOrderRepository(PrevalenceEngine context) : 
            base(context) 
		{
			
		}

        /// <summary>
        /// Exposes Find through the contract interface and returns every stored order with no
        /// filter.
        /// </summary>
        public IQueryable<IPartsTraderOrder> All()
        {
            return this.Find();
        }

        public override IQueryable<IPartsTraderOrder> Find()
        {
            return this.QualetecContext.PartsTraderOrders.AsQueryable();
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IPartsTraderOrder obj)
        {
            throw new NotImplementedException();
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IPartsTraderOrder obj)
        {
            return new AddPartsTraderOrder(obj);
        }

        /// <summary>
        /// Updates go through a command object, like inserts, and are not applied to the collection
        /// here.
        /// </summary>
        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IPartsTraderOrder obj)
        {
            return new UpdatePartsTraderOrder(obj);
        }
    }
}
