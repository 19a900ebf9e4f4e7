/*
 * Describes a plugin-supplied item, either by a Type with its assembly and optional
 * DialogProperties, or by a ControlBuilder. Subclasses fill in Name through the protected setter.
 */
using System;
using System.Reflection;
using Qualetec.Windows.Plugins.Builder;
using Qualetec.Windows.Plugins.Dialogs;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins
{
	/// <summary>
	/// Summary description for Plugin.	
	/// </summary>
	public class PluginItem:Qualetec.Windows.Plugins.Interfaces.IPluginItem
	{
		private Assembly	    assembly;
		private Type			type;
		private DialogProperties properties;
        private string _name;
        private ControlBuilder _builder;
      
		/// <summary>
		/// Constructor
		/// </summary>
		public PluginItem()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type"></param>
		public PluginItem(Type type)
		{
			this.type = type;
			// type.Assembly is read at once, so a null type throws here rather than later.
			this.assembly = type.Assembly;
		}
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"></param>
        /// <param name="properties"></param>
        public PluginItem(Type type, DialogProperties properties)
        {
            this.type = type;
            this.assembly = type.Assembly;
            this.properties = properties;
        }
        public PluginItem(ControlBuilder builder)
        {
            // Type and Assembly stay null, and the item is known only through Builder.
            this._builder = builder;
        }
		/// <summary>
		/// Assembly
		/// </summary>
		public Assembly Assembly
		{
			get
			{
				return assembly;
			}
			set
			{
				assembly = value;
			}
		}
		/// <summary>
		/// Type
		/// </summary>
		public Type Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
				// Assembly is filled only when none was set, so an assembly assigned earlier is
				// kept when the type changes. A null value throws here if Assembly is still null.
				if (assembly == null)
					assembly = type.Assembly;
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			// Protected, so only subclasses such as PluginTabPage can name the item.
			protected  set
			{
                _name = value;
			}
		}
		/// <summary>
		/// Properies
		/// </summary>
		public DialogProperties Properties
		{
			get
			{
				return properties;
			}
			set
			{
				properties = value;
			}
		}
        public ControlBuilder Builder
        {
            get
            {
                return _builder;
            }
        }
    }
}
