/*
 * Base for upgrade steps that carry a resource file name, the assembly holding it and a preference
 * description, all fixed at construction. Subclasses report through NeedsUpgrading whether work is
 * due and do it in Upgrade.
 */
using System.Reflection;

namespace Qualetec.DorlaBex.Repository.Loader
{
    public abstract class ScriptUpgrader
    {
        string _resourceFile;
        Assembly _resourceAssembly;
        string _preferenceDescription;
        int _currentVersion;

        public abstract void Upgrade();
        public abstract bool NeedsUpgrading();

        protected ScriptUpgrader(string resourceFile, Assembly resourceAssembly, string preferenceDescription)
        {
            _resourceFile = resourceFile;
            _resourceAssembly = resourceAssembly;
            _preferenceDescription = preferenceDescription;
        }

        public string PreferenceDescription
        {
            get { return _preferenceDescription; }
        }

        public Assembly ResourceAssembly
        {
            get { return _resourceAssembly; }
        }

        /// <summary>
        /// Stays 0 until a subclass assigns it, since only subclasses can set it.
        /// </summary>
        public int CurrentVersion
        {
            get { return _currentVersion; }
            protected set { _currentVersion = value; }
        }

        public string ResourceFile 
        { 
            get { return _resourceFile; }
        }
    }
}
