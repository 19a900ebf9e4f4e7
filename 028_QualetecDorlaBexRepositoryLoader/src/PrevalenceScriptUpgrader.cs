/*
 * Brings a prevalence-backed data store up to date by compiling and running C# scripts stored as
 * string resources keyed "1", "2" and so on, with the highest version held under the resource key
 * "DatabaseVersion". When given a non-blank preference description, the constructor makes sure a
 * fixed preference and its version record exist in the prevalent system, then loads the stored
 * version into CurrentVersion. NeedsUpgrading compares that version with the resource maximum.
 * Upgrade runs each newer script in key order and saves the version after each one that runs. The
 * private fields are filled only by EnsurePreferenceRowExists and are then shared by the version
 * read and write steps.
 */
using System.Resources;
using Bamboo.Prevalence;
using Microsoft.CSharp;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Qualetec.DorlaBex.Repository.Loader
{
    public class PrevalenceScriptUpgrader : ScriptUpgrader
    {
        #region Private members
        private PrevalenceEngine _engine;
        private DorlaBexSystem _system;
        /// <summary>
        /// The single record whose Value is the applied script version; GetCurrentVersion reads it
        /// and UpdateDatabaseSqlVersion writes it, so both depend on the constructor having filled
        /// it.
        /// </summary>
        private IPreferenceValue _preferenceVersionValue;
        #endregion Private members

        public PrevalenceScriptUpgrader(string resourceFile, Assembly resourceAssembly,
                                        string preferenceDescription)
            : base(resourceFile, resourceAssembly, preferenceDescription)
        {

            // With a blank description no preference lookup happens, so the private fields stay
            // null and CurrentVersion is not set here.
            if (!string.IsNullOrWhiteSpace(PreferenceDescription))
            {
                // Must come before GetCurrentVersion, which reads the record this call finds or
                // creates.
                EnsurePreferenceRowExists();
                CurrentVersion = GetCurrentVersion();

            }
        }

        private void EnsurePreferenceRowExists()
        {
            // Both casts use as, so a context that is not a PrevalenceEngine, or a system that is
            // not a DorlaBexSystem, yields null and the next member access throws.
            _engine = RepositorySession.DataContext as PrevalenceEngine;
            _system = _engine.PrevalentSystem as DorlaBexSystem;
            PreferenceCollection collection = _system.Preferences;
            PreferenceValuesCollection preferenceValueCollection = _system.PreferenceValues;
            // Any new preference or version record is registered on this one unit of work and
            // committed together at the end.
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {

                // The same fixed Id is used when creating the preference below and for the version
                // record's PreferenceId, so these values have to stay identical.
                IPreference pref = collection.FirstOrDefault(p => p.Id == Guid.Parse("59C7F29D-E9BF-4CED-9F58-55657772BA90"));
                if(pref == null)
                {

                    pref = new Preference();
                    pref.Id=Guid.Parse("59C7F29D-E9BF-4CED-9F58-55657772BA90");
                    pref.Name = "Company";
                    pref.Description = "Company Preference";
                    pref.Title = "Company Settings";
                    pref.PreferenceType = PreferenceType.System;
                    unitOfWork.RegisterNew(pref, Repositories.PreferenceRepository);
                   
                }

                // The version record is looked up on its own, so an existing preference with no
                // version record gets only the record created.
                _preferenceVersionValue = preferenceValueCollection.FirstOrDefault(pv => pv.Id == Guid.Parse("8FF75E2F-2CCF-4369-93A9-6BA785B8F240"));

                if (_preferenceVersionValue == null)
                {
                    _preferenceVersionValue = new PreferenceValue();
                    _preferenceVersionValue.Id = Guid.Parse("8FF75E2F-2CCF-4369-93A9-6BA785B8F240");
                    _preferenceVersionValue.PreferenceId = Guid.Parse("59C7F29D-E9BF-4CED-9F58-55657772BA90");
                    _preferenceVersionValue.PreferenceDescription = "DatabaseVersion";
                    // Overwrites the assignment two lines up with pref.Id; both hold the same Id,
                    // because pref was either found by that Id or created with it.
                    _preferenceVersionValue.PreferenceId = pref.Id;
                    // A new record starts at 0, so the first Upgrade begins with the script under
                    // key "1".
                    _preferenceVersionValue.Value = 0;
                    unitOfWork.RegisterNew(_preferenceVersionValue, Repositories.PreferenceValueRepository);
                }
                unitOfWork.Commit();
            }
           
        }

        private int GetCurrentVersion()
        {
            // A null Value counts as version 0, the same as a freshly created record.
            if (_preferenceVersionValue.Value == null)
                return 0;

            return (int)_preferenceVersionValue.Value;
        }

        /// <summary>
        /// Check to see if the database needs upgrading.
        /// This is done by comparing resource file keys with
        /// current value set in the preference table
        /// for the database version.
        /// 
        /// If the resource file database key is higher than 
        /// the current value then an upgrade is neccessary.
        /// </summary>
        /// <returns>True/False</returns>
        public override bool NeedsUpgrading()
        {
            bool needsUpgrade = false;
            if (ResourceAssembly != null)
            {
                int startingVersion = 0;
                ResourceManager manager = new ResourceManager(ResourceFile, ResourceAssembly);
                // Example: CurrentVersion 3 with a resource DatabaseVersion of 5 gives 4 <= 5, so
                // true; a DatabaseVersion of 3 gives 4 <= 3, so false.
                startingVersion = CurrentVersion + 1;
                try
                {
                    needsUpgrade = startingVersion <= GetMaxVersionInResourceFile(manager);
                }
                catch (Exception)
                {
                    throw;
                    
                }
                finally
                {
                    // Runs whether the comparison succeeds or throws, so the manager's resources
                    // are released in both cases.
                    manager.ReleaseAllResources();
                }
                
            }

            return needsUpgrade;
        }

        /// <summary>
        /// Perform upgrade on the database. 
        /// Traverse the resource file from
        /// from current database value to the max
        /// database version in the resource file.
        /// 
        /// To perform the upgrade compile and run each
        /// script in the resource file.
        /// </summary>
        public override void Upgrade()
        {
            int endingVersion = 0;
            ResourceManager manager = null;
            string script = "";
            try
            {

            if (ResourceAssembly != null)
            {
                manager = new ResourceManager(ResourceFile, ResourceAssembly);
                endingVersion = GetMaxVersionInResourceFile(manager);

                // Example: CurrentVersion 3 and a maximum of 5 read keys "4" and "5"; a maximum at
                // or below CurrentVersion skips the loop.
                for (int i = CurrentVersion + 1; i <= endingVersion; i++)
                {

                    try
                    {
                        script = manager.GetString(i.ToString());
                        // A missing or blank key is skipped without storing its number, so the
                        // stored version moves only when a script runs.
                        if (string.IsNullOrWhiteSpace(script))
                            continue;
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    // The script runs before its version is saved, so a script that throws leaves
                    // the stored version at the last one that ran and the next Upgrade starts
                    // again at the failed key; earlier scripts stay applied.
                    RunScript(script, i);

                    if (i > CurrentVersion)
                    {
                        UpdateDatabaseSqlVersion(i);
                        CurrentVersion = i;
                    }

                }
            }
            }
            finally
            {
                // The manager is still null when ResourceAssembly is null, so it is released only
                // if it was created.
                if (manager != null)
                    manager.ReleaseAllResources();
            }
        }

        private void UpdateDatabaseSqlVersion(int scriptVersion)
        {
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {
                _preferenceVersionValue.Value = scriptVersion;
                unitOfWork.RegisterChanged(_preferenceVersionValue, Repositories.PreferenceValueRepository);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Compiles one script in memory against framework and application assemblies, throws on a
        /// compiler error, then creates the first compiled type that implements IDataUpdater and
        /// calls its Execute.
        /// </summary>
        private void RunScript(string script, int scriptVersion)
        {


            // Get the compiler parameters for compiling the
            // script
            CompilerParameters compileParms = new CompilerParameters();

            // Application assemblies are referenced by full path from the executing assembly's
            // folder, so those DLLs must sit beside it.
            var startPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            compileParms.GenerateInMemory = true;
            compileParms.TreatWarningsAsErrors = false;
            compileParms.GenerateExecutable = false;
            compileParms.CompilerOptions = "/optimize";
            compileParms.OutputAssembly = Path.Combine(startPath, "dbupdater.dll");
            

            string[] references = { "System.dll","mscorlib.dll", 
                                      "System.Core.dll", "System.Data.dll", 
                                        "System.Xml.dll", "System.Xml.Linq.dll",                                        
                                        Path.Combine(startPath, "Bamboo.Prevalence.dll"),
                                        Path.Combine(startPath, "Bamboo.Prevalence.Util.dll"),
                                        Path.Combine(startPath, "Qualetec.DorlaBex.Model.dll"),
                                        Path.Combine(startPath, "Qualetec.DorlaBex.Domain.dll"),
                                        Path.Combine(startPath, "Qualetec.DorlaBex.Repository.dll"),
                                        Path.Combine(startPath, "Qualetec.DorlaBex.Repository.Contract.dll"),
                                        Path.Combine(startPath, "Qualetec.DorlaBex.Repository.Loader.dll"),
                                        Path.Combine(startPath, "Qualetec.DorlaBex.Service.Common.dll"),
                                        Path.Combine(startPath, "Qualetec.Auditor.Contract.dll")
                                    };


            compileParms.ReferencedAssemblies.AddRange(references);

          

            Dictionary<string, string> providerOptions = new Dictionary<string, string> 
            { 
                {"CompilerVersion", "v4.0"} 
            }; 

            // Create an instance of dynamic compiler

            using (CSharpCodeProvider compiler = new CSharpCodeProvider(providerOptions)) 
            { 
                CompilerResults compileResults = compiler.CompileAssemblyFromSource(compileParms, script); 
                if (compileResults.Errors.HasErrors) 
                {
                    
                    // Only the first error is reported, with its text, file, line and column.
                    CompilerError error = compileResults.Errors[0];
                    throw new Exception(string.Format("Description={0}, File={1}, Line={2}, Column={3}",
                                                    error.ErrorText,error.FileName,error.Line, error.Column)); 
                }

                Type type = compileResults.CompiledAssembly.GetTypes().FirstOrDefault(t => typeof(IDataUpdater).IsAssignableFrom(t));
                // If no type matched, type is null and IsAssignableFrom(null) returns false, so
                // nothing executes and Upgrade still stores the version; a matching type needs a
                // public parameterless constructor for Activator.CreateInstance.
                if (typeof(IDataUpdater).IsAssignableFrom(type))
                {

                   (Activator.CreateInstance(type) as IDataUpdater).Execute();
                  
                }
            }

        }

        /// <summary>
        /// A missing or non-numeric "DatabaseVersion" entry leaves the result at 0: "12" gives 12
        /// but "abc" gives 0, which makes NeedsUpgrading false for any CurrentVersion of 0 or more.
        /// </summary>
        private int GetMaxVersionInResourceFile(ResourceManager manager)
        {
            string value = manager.GetString("DatabaseVersion");
            int version = 0;
            int.TryParse(value, out version);
            return version;
        }

    }
}
