/*
 * Adds one preference value, set to true, under an existing preference in the prevalent system,
 * unless a value with that id is already there. The constructor takes the prevalence engine and
 * its system from the repository session. Execute, reached only through the interface, then finds
 * the parent preference by a fixed id and registers and commits the new value in a unit of work.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using System;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Loader
{
    public class AddVehiclePreferenceScript : IDataUpdater
    {
        DorlaBexSystem context;
        PrevalenceEngine engine;
        
        public AddVehiclePreferenceScript()
        {
            engine = RepositorySession.DataContext as PrevalenceEngine;
            context = engine.PrevalentSystem as DorlaBexSystem;
        }
        
        void IDataUpdater.Execute()
        {
            AddVehiclePreference();
        }

        private void AddVehiclePreference()
        {
            // context is null when the engine's prevalent system is not a DorlaBexSystem, and that
            // only surfaces here, on Execute.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            IPreference pref = context.Preferences.FirstOrDefault(p => p.Id == Guid.Parse("891FFC38-45F1-4F48-9D5B-7DAAA454C43E"));
            // Without the parent preference, nothing is written.
            if (pref != null)
            {
                using (UnitOfWork unitOfWork = new UnitOfWork())
                {
                    IPreferenceValue prefValue = context.PreferenceValues.FirstOrDefault(pv => pv.Id == Guid.Parse("7F80EC6F-04D1-466E-BCC4-EF92C78A9B7F"));
                    // Checking for the value first keeps a rerun from adding a duplicate, so only
                    // the first run commits.
                    if (prefValue == null)
                    {        
                        prefValue = new PreferenceValue();
                        prefValue.Id = Guid.Parse("7F80EC6F-04D1-466E-BCC4-EF92C78A9B7F");
                        prefValue.PreferenceId = pref.Id;
                        prefValue.PreferenceDescription = "DisplayVehicleOnInvoiceCreated";
                        prefValue.Value = true;
                        unitOfWork.RegisterNew(prefValue, Repositories.PreferenceValueRepository);
                        unitOfWork.Commit();
                    }
                }
            }
        }
    }
}
