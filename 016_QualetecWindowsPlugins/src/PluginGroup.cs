/*
 * Keeps a named group of plugins in a hashtable keyed by each plugin's Name. The list of selected
 * names is left to subclasses through the abstract SelectedPluginNames members. Callers fill the
 * group with Add, then look members up with Item, Contains, Plugins or enumeration.
 * BuildSelectedPluginNames splits a comma-separated string, FilterPluginNames drops duplicate and
 * empty names, and IsPluginNameSelected checks one name against the subclass's current selection.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

using Qualetec.Windows.Plugins.Interfaces;
namespace Qualetec.Windows.Plugins
{
	/// <summary>
	/// Summary description for PluginGroup.
	/// </summary>
	public abstract class PluginGroup : Plugin
	{
		public abstract string SelectedPluginFieldName{set;}
		public abstract string[] SelectedPluginNames{get;set;}

		private bool isMultiSelect;
		private string relativePath;
		private string[] selectePluginNames;

		public abstract void AddSelectedPluginName(string name);
		public abstract void RemoveSelectedPluginName(string name);

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name"></param>
		public PluginGroup(string name)
			: this(name, false)
		{
		}
        /// <summary>
        /// Defaults to true, so a group reports preferences unless a caller turns HasPreferences
        /// off.
        /// </summary>
        private bool hasPreferences = true;
		public PluginGroup(string name, bool licenseRequired)
			: base(name, licenseRequired)
		{
			// The one-argument constructor chains here, so every group starts with an empty table
			// whichever overload is used.
			plugins = new Hashtable();
		}
		/// <summary>
		/// IsMultiSelect
		/// </summary>
		public bool IsMultiSelect
		{
			get
			{
				return this.isMultiSelect;
			}
			set
			{
				this.isMultiSelect = value;
			}
		}
		/// <summary>
		/// RelativePath
		/// </summary>
		public string RelativePath
		{
			get
			{
				return this.relativePath;
			}
			set
			{
				relativePath = value;
			}
		}
		/// <summary>
		/// AtLeasOnePluginSelected
		/// </summary>
		public bool AtLeasOnePluginSelected
		{
			get
			{
				// Joins the stored names with commas and tests the length, so a null array or a
				// single empty entry gives false, while {"", ""} joins to "," and gives true.
				string empty = String.Empty;
				if (this.selectePluginNames != null)
					empty = string.Join(",", this.selectePluginNames);
				return empty.Length > 0;
			}
		}
        /// <summary>
        /// HasPreferences
        /// </summary>
        public bool HasPreferences
        {
            get
            {
                return hasPreferences;
            }
            set
            {
                hasPreferences = value;
            }
        }
		/// <summary>
		/// IsPluginNameSelected
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool IsPluginNameSelected(string name)
		{
			bool flag = false;
			// Uses case-sensitive ordinal string equality; a null selection means no name is
			// selected.
			if (this.SelectedPluginNames != null)
			{
				foreach (string text in this.SelectedPluginNames)
				{
					if (text == name)
					{
						flag = true;
						break;
					}
				}
			}
			return flag;
		}
		/// <summary>
		/// FilterPluginNames
		/// </summary>
		/// <param name="names"></param>
		/// <returns></returns>
		public string[] FilterPluginNames(string[] names)
		{
			StringBuilder stringBuilder = new StringBuilder();
			StringDictionary stringDictionary = new StringDictionary();
			if (names != null)
			{
				foreach (string text in names)
				{
					// StringDictionary keys are case-insensitive, so "A" after "a" counts as a
					// duplicate and is dropped; empty names are skipped.
					if (!stringDictionary.ContainsKey(text) && text.ToString() != "")
					{
						if (stringBuilder.Length > 0)
							stringBuilder.Append(",");
						stringBuilder.Append(text);
						stringDictionary.Add(text, text);
					}
				}
			}
			// Names are joined and split on ',': {"a","b","a"} gives "a,b" and then {"a","b"}.
			// With no usable names the result is one empty string.
			return stringBuilder.ToString().Split(',');
		}

        /// <summary>
        /// Hash of plugins
        /// </summary>
        private Hashtable plugins;
		/// <summary>
		/// Add
		/// </summary>
		/// <param name="plugin"></param>
		public void Add(Plugin plugin)
		{
			// A null plugin is ignored; Hashtable.Add throws if a plugin with the same Name is
			// already present.
			if(plugin != null)
			  plugins.Add(plugin.Name, plugin);
		}

		/// <summary>
		/// Item
		/// </summary>
		public Plugin Item(string key)
		{
			Plugin namedItem = null;
			// Returns null for an unknown key instead of throwing.
			if (plugins.Contains(key))
					namedItem = (Plugin)plugins[key];
			return namedItem;
		}
		[System.Runtime.CompilerServices.IndexerName("NamedItem")]
		public Plugin this[string key]
		{
			get { return Item(key); }
		}
		public Plugin[] Plugins
		{
			get
			{
				// Hashtable order is unspecified, so this array need not follow the order of the
				// Add calls.
				return plugins.Values.Cast<Plugin>().ToArray();
			}
		}
		/// <summary>
		/// Contains
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Contains(string key)
		{
			return plugins.Contains(key);
		}
		/// <summary>
		/// GetEnumerator
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			// Yields DictionaryEntry pairs of name and plugin, not Plugin objects.
			return plugins.GetEnumerator();
		}

		public string [] BuildSelectedPluginNames(string value)
		{
			string[] selectedPluginNames = null;
			if ((value != null) && (!(value.Equals(""))) )
			{
				// The string is split only when a comma appears after the first character: "a,b"
				// gives {"a","b"}, while ",a" stays the single element {",a"}. Null or empty input
				// returns null.
				if(value.IndexOf(",") > 0)
					selectedPluginNames = value.Split(',');
				else
					selectedPluginNames = new string[]{value};
			}
			return selectedPluginNames;
		}
		public override void PluginInitialize()
		{
		}

		public override void PluginFinalize()
		{
		}
	}
}
