/*
 * Describes a single menu entry a plugin contributes: text, click handler, lookup key, shortcut,
 * checked state and image. Each constructor overload sets a larger subset of these, and the values
 * it leaves out keep their type defaults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins
{
	/// <summary>
	/// Summary description for PluginMenuItem.
	/// </summary>
	public class PluginMenuItem:PluginItem,Qualetec.Windows.Plugins.Interfaces.IPluginMenuItem
	{
		private string     text;
		public string Text
		{
			get
			{
				return text;
			}
		}

		private string name;
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		/// <summary>
		/// Holds Shortcut.None, the enum's zero value, when a constructor without a shortCut
		/// argument is used.
		/// </summary>
		private Shortcut    shortCut;
		public Shortcut ShortCutKey
		{
			get
			{
				return shortCut;
			}
		}
		/// <summary>
		/// Stays false unless the full constructor sets it, and the same holds for isChecked.
		/// </summary>
		private bool       displayShortCut;
		public bool DisplayShortCut
		{
			get
			{
				return displayShortCut;
			}
		}
		private bool       isChecked;
		public bool Checked
		{
			get
			{
				return isChecked;
			}
		}
		private EventHandler eventhandler;
		public EventHandler	EventHandler
		{
			get
			{
				return eventhandler;
			}
		}
		
		/// <summary>
		/// Set from the constructor parameter named menuItem. Key and Name can still be changed
		/// after construction, while every other value is read-only.
		/// </summary>
		private string     key;
		public string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		private Image image;
		/// <summary>
		/// Image
		/// </summary>
		public Image Image
		{
			get
			{
				return image;
			}

		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text"></param>
		public PluginMenuItem(string text):base(typeof(System.Windows.Forms.MenuItem))
		{
			// Every constructor passes typeof(MenuItem) to the base, so Type and Assembly always
			// describe the Windows Forms MenuItem class, never a type from the plugin.
			this.text = text;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text"></param>
		/// <param name="eventHandler"></param>
		/// <param name="image"></param>
		public PluginMenuItem(string text, EventHandler eventHandler, Image image):base(typeof(System.Windows.Forms.MenuItem))
		{
			this.text = text;
			this.eventhandler = eventHandler;
			this.image = image;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text"></param>
		/// <param name="eventHandler"></param>
		/// <param name="menuItem"></param>
		/// <param name="image"></param>
		public PluginMenuItem(string text, EventHandler eventHandler, string menuItem, Image image):base(typeof(System.Windows.Forms.MenuItem))
		{
			this.text = text;
			this.eventhandler = eventHandler;
			this.key = menuItem;
			this.image = image;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text"></param>
		/// <param name="eventHandler"></param>
		/// <param name="menuItem"></param>
		/// <param name="shortCut"></param>
		/// <param name="displayShortCut"></param>
		/// <param name="image"></param>
		public PluginMenuItem(string text, EventHandler eventHandler, string menuItem, Shortcut shortCut, bool displayShortCut, bool isCecked, Image image):base(typeof(System.Windows.Forms.MenuItem))
		{
			this.text = text;
			this.eventhandler = eventHandler;
			this.key = menuItem;
			this.shortCut = shortCut;
			this.displayShortCut = displayShortCut;
			// The isCecked parameter is what the Checked property returns.
			this.isChecked = isCecked;
			this.image = image;
		}
		
	}
}
