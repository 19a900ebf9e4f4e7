/*
 * Stores number settings through the prevalence repository base. Settings are added and updated
 * through their command objects, and Find exposes the context's Numbers collection as an
 * IQueryable.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using System;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class NumberSettingRepository : PrevalenceRepository<NumberSetting>, INumberSettingRepository
    {
        public NumberSettingRepository(PrevalenceEngine context) : base(context){}

        protected override ICommand CreateInsertCommand(NumberSetting obj)
        {
            return new AddNumberSettingCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(NumberSetting obj)
        {
            return new UpdateNumberSettingCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(NumberSetting obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the collection named Numbers; filters composed on the returned queryable run only
        /// when it is enumerated.
        /// </summary>
        public override IQueryable<NumberSetting> Find()
        {
            return this.QualetecContext.Numbers.AsQueryable();
        }
    }
}
