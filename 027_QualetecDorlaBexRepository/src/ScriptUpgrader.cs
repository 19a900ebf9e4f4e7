/*
 * Abstract base for upgraders driven by a resource in an assembly: it keeps the resource file
 * name, its assembly and a description, and leaves NeedsUpgrading and Upgrade to subclasses.
 */
using System.Reflection;

namespace Qualetec.DorlaBex.Repository
{
	public abstract class ScriptUpgrader
	{
		public abstract void Upgrade () ;
		public abstract bool NeedsUpgrading () ;
		private string _resourceFile ;
		
		private Assembly _resourceAssembly ;
		
		private string _preferenceDescription ;

		protected ScriptUpgrader (string resourceFile, Assembly resourceAssembly, string preferenceDescription)
		{
			this._resourceFile = resourceFile ;
			this._resourceAssembly = resourceAssembly ;
			this._preferenceDescription = preferenceDescription ;
		}

		
		public string PreferenceDescription {
			get {
				return this._preferenceDescription ;
			}
		}
		
		public Assembly ResourceAssembly {
			get {
				return this._resourceAssembly ;
			}
		}
		
		public int CurrentVersion {
			get {
				return this._currentVersion ;
			}
			// Only subclasses may set this; it stays 0 until they do.
			protected set {
				this._currentVersion =value ;
			}
		}
		
		public string ResourceFile {
			get {
				return this._resourceFile ;
			}
		}
		
		private int _currentVersion;
	}
}
