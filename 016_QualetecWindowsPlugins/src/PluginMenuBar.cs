/*
 * Describes a menu bar a plugin adds to the main window: its name, text, image, click handler,
 * position and parent menu bar. It also holds an empty PluginItems collection that callers fill
 * through MenuBarItems. The single constructor fixes every value, and all of them are exposed
 * read-only.
 */
using System.Windows.Forms;
using System.Reflection;
using System;
using System.Drawing;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins
{
	/// <summary>
	/// Summary description for PluginMenuBar.
	/// </summary>
	public class PluginMenuBar : PluginElement, IPluginMenuBar
	{
		private string _InsertLocation;
		public string InsertLocation
		{
			get
			{
				return _InsertLocation;
			}
		}

		private string _InsertBefore;
		public string InsertBefore
		{
			get
			{
				return _InsertBefore;
			}
		}
		private string _InsertAfter;
		public string InsertAfter
		{
			get
			{
				return _InsertAfter;
			}
		}
		private bool   _InsertMenuBarIfNotFound;
		public bool InsertMenuBarIfNotFound
		{
			get
			{
				return _InsertMenuBarIfNotFound;
			}
		}

		private string text;
		/// <summary>
		/// Returns the name field declared further down, which the constructor sets from its name
		/// argument.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}

        public string Text
        {
            get
            {
                return text;
            }
        }

		/// <summary>
		/// Image
		/// </summary>
		private Image image;
		public Image Image
		{
			get
			{
				return image;
			}
		}

        /// <summary>
        /// Type
        /// </summary>
		private Type typeoff;
		public Type Type
		{
			get
			{
				return typeoff;
			}
		}

		/// <summary>
		/// Assembly
		/// </summary>
		private Assembly assembly;
		public Assembly Assembly
		{
			get
			{
				return assembly;
			}
		}

        /// <summary>
        /// EventHander
        /// </summary>
		private EventHandler eventHandler;
		public EventHandler EventHandler
		{
			get
			{
				return eventHandler;
			}
		}

		private string name;
        /// <summary>
        /// Menu items
        /// </summary>
		private PluginItems   _items;
		/// <summary>
		/// The collection is returned by reference, so items added through this getter belong to
		/// the menu bar itself.
		/// </summary>
		public PluginItems MenuBarItems
		{
			get
			{
				return _items;
			}
		}
		private string _parentMenuBarName;
		/// <summary>
		/// Exposes the constructor's parentMenuBarName argument.
		/// </summary>
		public string MainMenuBarName
		{
			get
			{
				return _parentMenuBarName;
			}
		}
		private int position;
		public int Position
		{
			get
			{
				return position;
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sProvider"></param>
		/// <param name="position"></param>
		/// <param name="name"></param>
		/// <param name="text"></param>
		/// <param name="typeOff"></param>
		/// <param name="image"></param>
		/// <param name="eventHandler"></param>
		public PluginMenuBar(string sProvider, int position, string name, string text, Type typeOff, Image image, EventHandler eventHandler, string parentMenuBarName)
			:base(sProvider, true)
		{
			// The base receives true as its second argument, the same slot that
			// PluginNavigationBar fills with its insertNavBar flag.
			_items = new PluginItems();
			this.position = position;
			this.name = name;
			this.text = text;
			this.typeoff = typeOff;
			// typeOff must be non-null because its Assembly is read at once; the assembly always
			// comes from the type and is never passed in.
			assembly = typeoff.Assembly;
			this.image = image;
			this.eventHandler = eventHandler;
			_parentMenuBarName = parentMenuBarName;
		}
	}
}
