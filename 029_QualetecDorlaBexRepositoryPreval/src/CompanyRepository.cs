/*
 * Persists company records through add and update commands and reads one back through GetCompany.
 * The nested getCompany query supplies the system's Companies as its source and passes an empty
 * dynamic Query to the base, leaving execution to the base QueryCommand.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class CompanyRepository : PrevalenceRepository<ICompany>, ICompanyRepository
    {
        public CompanyRepository(PrevalenceEngine context) : base(context) { }

        protected override ICommand CreateInsertCommand(ICompany obj)
        {
            return new AddCompanyCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ICompany obj)
        {
            return new UpdateCompanyCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(ICompany obj)
        {
            throw new NotImplementedException();
        }

        public override IQueryable<ICompany> Find()
        {
            throw new NotImplementedException();
        }

        protected override string GetKey()
        {
            return "";
        }

        #region [ ICompanyRepository ]
        public ICompany GetCompany()
        {
            // Returns the first company the query yields, or null when it yields none.
            return this.ExecuteQuery(new getCompany()).Records.FirstOrDefault();
        }
        #endregion [ ICompanyRepository ]

        #region [ QueryCommands ]

        class getCompany : QueryCommand<ICompany>
        {
            /// <summary>
            /// The Query is created with no criteria added, so nothing here narrows Companies
            /// before GetCompany takes the first record.
            /// </summary>
            public getCompany() : base(new global::System.Linq.Dynamic.Query())
            {
            }

            protected override IQueryable<ICompany> Find()
            {
                return QualetecSystem.Companies.AsQueryable();
            }
        }
        #endregion  [ QueryCommands ]
    }
}
