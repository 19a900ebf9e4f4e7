/*
 * Describes a navigation-bar section a plugin adds: its caption and description, an image, the
 * sections to insert it before or after, and whether it starts selected. The constructor sets
 * every value, and all are read-only except RelatedControl, which can be attached later.
 */
using System.Windows.Forms;
using System.Drawing;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins
{
	/// <summary>
	/// Summary description for PluginNavigationBar.
	/// </summary>
	public class PluginNavigationBar: PluginElement, IPluginNavigationBar
	{
		private string caption;
        /// <summary>
        /// Caption
        /// </summary>
		public string Caption
		{
			get
			{
				return caption;
			}
		}

		private string captionDescritpion;
		/// <summary>
		/// CaptionDescription
		/// </summary>
		public string CaptionDescription
		{
			get
			{
				return captionDescritpion;
			}
		}
		private string insertBefore;
		/// <summary>
		/// InsertBefore
		/// </summary>
		public string InsertBefore
		{
			get
			{
				return insertBefore;
			}
		}
		private string insertAfter;
		/// <summary>
		/// InsertAfter
		/// </summary>
		public string InsertAfter
		{
			get
			{
				return insertAfter;
			}
		}
		private bool isSelected;
		/// <summary>
		/// IsSelected
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
		}

		/// <summary>
		/// This is the only settable value, so the section's control can be attached after the bar
		/// object is built.
		/// </summary>
		private Control relatedControl;


		/// <summary>
		/// RelatedControl
		/// </summary>
		public Control RelatedControl
		{
			get
			{
				return relatedControl;
			}
			set
			{
				relatedControl = value;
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
		public PluginNavigationBar(string sProviderName, bool insertNavBar, 
			string caption, string captionDescription, 
			string insertBefore, string insertAfter, 
			bool isSelected, Image image):
			base(sProviderName, insertNavBar)
		{
			// The insertNavBar flag goes only to the base constructor; this class does not keep
			// it.
			this.caption = caption;
			this.captionDescritpion = captionDescription;
			this.insertBefore = insertBefore;
			this.insertAfter = insertAfter;
			this.isSelected = isSelected;
			this.image = image;
		}
	}
}
