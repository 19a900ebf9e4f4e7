/*
 * Describes a tab page a plugin adds. It is built either from a control Type with optional
 * DialogProperties or from a ControlBuilder, and carries a title, a name, an insert position and
 * the text of the tab it follows. The Type-based overloads chain down to the seven-argument
 * constructor and supply defaults on the way. The builder overload goes straight to
 * PluginItem(ControlBuilder).
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Plugins.Builder;
using Qualetec.Windows.Plugins.Dialogs;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins
{
	/// <summary>
	/// Summary description for PluginTabPage.
	/// </summary>
	public class PluginTabPage:PluginItem, Qualetec.Windows.Plugins.Interfaces.IPluginTabPage
	{
		private string _title;
		/// <summary>
		/// Title
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}
		}
		private string _insertAfterTabPageText;
		/// <summary>
		/// InsertAfterTabPageText
		/// </summary>
		public string InsertAfterTabPageText
		{
			get
			{
				return _insertAfterTabPageText;
			}
		}
		/// <summary>
		/// Every constructor assigns this field, so the shorter overloads end up with 0, not -1.
		/// </summary>
		private int _insertPosition = -1;
		/// <summary>
		/// InsertPosition
		/// </summary>
		public int InsertPosition
		{
			get
			{
				return _insertPosition;
			}
		}
		private bool _fillTabPage;
		
		/// <summary>
		/// FillTabPage
		/// </summary>
		public bool FillTabPage
		{
			get
			{
				return _fillTabPage;
			}
		}
		public PluginTabPage(Type oType, string title, string name):this(oType, title, name, null)
		{
		}
		/// <summary>
		/// PluginTabPage
		/// </summary>
		/// <param name="oType"></param>
		/// <param name="title"></param>
		/// <param name="name"></param>
		/// <param name="insertAfterTabPageText"></param>
		public PluginTabPage(Type oType, string title, string name, string insertAfterTabPageText):this(oType, title, name, insertAfterTabPageText, 0)
		{
		}
		/// <summary>
		/// PluginTabPage
		/// </summary>
		/// <param name="oType"></param>
		/// <param name="title"></param>
		/// <param name="name"></param>
		/// <param name="insertAfterTabPageText"></param>
		/// <param name="insertPosition"></param>
		public PluginTabPage(Type oType, string title, string name, string insertAfterTabPageText, int insertPosition):this(oType, title, name, insertAfterTabPageText, insertPosition, false)
		{
		}
		/// <summary>
		/// PluginTabPage
		/// </summary>
		/// <param name="oType"></param>
		/// <param name="title"></param>
		/// <param name="name"></param>
		/// <param name="insertAfterTabPageText"></param>
		/// <param name="insertPosition"></param>
		/// <param name="fillTabPage"></param>
		public PluginTabPage(Type oType, string title, string name, string insertAfterTabPageText, int insertPosition, bool fillTabPage):this(oType, title, name, insertAfterTabPageText, insertPosition, fillTabPage, null)
		{
		}
		/// <summary>
		/// PluginTabPage
		/// </summary>
		/// <param name="oType"></param>
		/// <param name="title"></param>
		/// <param name="name"></param>
		/// <param name="insertAfterTabPageText"></param>
		/// <param name="insertPosition"></param>
		/// <param name="fillTabPage"></param>
		/// <param name="oProp"></param>
		public PluginTabPage(Type oType, string title, string name, string insertAfterTabPageText, int insertPosition, bool fillTabPage, DialogProperties oProp):base(oType, oProp)
		{
			if (oType != null)
				this.Assembly = oType.Assembly;
			if (oProp != null)
				this.Properties = oProp;
			this._title = title;
			// PluginItem gives Name a protected setter, which is why this subclass can assign it.
			this.Name = name;
			// Through the four-argument overload this is 0, with fillTabPage false and properties
			// null. The five- and six-argument overloads pass their own values and still leave
			// properties null.
			this._insertPosition = insertPosition;
			this._insertAfterTabPageText = insertAfterTabPageText;
			this._fillTabPage = fillTabPage;
		}
        public PluginTabPage(ControlBuilder builder, string title, string name)
            : this(builder, title, name, null)
        {
        }
        /// <summary>
        /// Builder-based pages have no Type, Assembly or Properties, and always sit at position 0.
        /// </summary>
        public PluginTabPage(ControlBuilder builder, string title, string name, string insertAfterTabPageText)
            : base(builder)
        {
            this._title = title;
            this.Name = name;
            this._insertPosition = 0;
            this._insertAfterTabPageText = insertAfterTabPageText;
            // Fill is forced to true here, while the Type-based overloads default it to false.
            this._fillTabPage = true;
        }
	}
}
