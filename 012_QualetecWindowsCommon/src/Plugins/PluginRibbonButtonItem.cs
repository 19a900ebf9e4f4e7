/*
 * Describes a ribbon button that a plugin contributes. The base constructor receives
 * typeof(RibbonButton) as the control type. The item keeps the button's name, text, image and
 * optional bounds. Its handler is stored as the ButtonClick event, which OnClick raises.
 */
using System;

using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Interfaces;

using CodeFluent.Runtime.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Qualetec.Windows.Common.Plugins
{
    public class PluginRibbonButtonItem : PluginItem, IPluginRibbonButtonItem
    {
        public PluginRibbonButtonItem(string name, string text, Image image, EventHandler eventHandler)
            : base(typeof(RibbonButton))
        {
            Name = name;
            Text = text;
            Image = image;
            ButtonClick = eventHandler;
        }

        /// <summary>
        /// Chains to the first constructor, so the handler and display values are set before
        /// Bounds; the other constructor leaves Bounds as an empty (0,0,0,0) rectangle.
        /// </summary>
        public PluginRibbonButtonItem(string name, string text, Image image, Rectangle bounds, EventHandler eventHandler)
            :this(name,text,image, eventHandler)
        {

            Bounds = bounds;
        }

        #region IPluginRibbonButtonItem Members

        public Image Image { get; set; }
        public string Text { get; set; }

        public Rectangle Bounds { get; set; }

        #endregion

        public event EventHandler ButtonClick;


        /// <summary>
        /// If the item was built with a null handler and nothing subscribed later, clicks are
        /// ignored; the MouseEventArgs are forwarded as plain EventArgs.
        /// </summary>
        public void OnClick(object sender, MouseEventArgs e)
        {
            if (ButtonClick != null)
            {
                ButtonClick(sender, e);
            }
        }
    }
}
