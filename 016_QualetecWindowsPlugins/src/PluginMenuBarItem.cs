/*
 * Describes one entry on a plugin menu bar: its text, an optional click handler and image, and the
 * name of the entry it should follow.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins
{
	/// <summary>
	/// Summary description for PluginMenuItem.
	/// </summary>
	public class PluginMenuBarItem: PluginItem, Qualetec.Windows.Plugins.Interfaces.IPluginMenuBarItem
    {
        private string _Text;

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// This is separate from PluginItem.Name and hides it, so code that holds the object as a
        /// PluginItem reads the base value.
        /// </summary>
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
		
		private EventHandler _EventHandler;
		public EventHandler EventHandler
		{
			get
			{
				return _EventHandler;
			}
			set
			{
				_EventHandler = value;
			}
		}
		private Image image;
		public Image Image
		{
			get
			{
				return image;
			}
			set
			{
				image =  value;
			}
		}
		private string _MenuBarItemToBePositionedAfter;
		/// <summary>
		/// No constructor sets this; assign it after construction to place the entry after another
		/// one.
		/// </summary>
		public string MenuBarItemToBePositionedAfter
		{
			set
			{
				_MenuBarItemToBePositionedAfter =  value;
			}
			get
			{
				return _MenuBarItemToBePositionedAfter;
			}
		}
		/// <summary>
		/// Every constructor passes type to PluginItem(Type), which reads its Assembly, so type
		/// must not be null.
		/// </summary>
		public PluginMenuBarItem(string text, Type type):base(type)
		{
			_Text = text;
		}
		public PluginMenuBarItem(string text, Type type,EventHandler eventHandler):base(type)
		{
			_Text = text;
			_EventHandler = eventHandler;
		}
		public PluginMenuBarItem(string text, Type type,EventHandler eventHandler, Image image):base(type)
		{
			_Text = text;
			_EventHandler = eventHandler;
			this.image = image;
		}
	}
}
