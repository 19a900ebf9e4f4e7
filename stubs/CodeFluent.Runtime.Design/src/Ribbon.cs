/*
 * Stands in for the CodeFluent.Runtime.Design ribbon (no registry serves it), written for this
 * project: the ribbon is a TabControl, each tab a TabPage holding its panels side by side, each
 * panel a captioned group of buttons. Only the members the client calls are here.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace CodeFluent.Runtime.Design
{
    public enum RibbonItemMode
    {
        Large
    }

    public class RibbonControl : TabControl
    {
        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 110;
            ImageList = new ImageList { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
            Tabs = new RibbonCollection<RibbonTab>(TabPages.Add);
        }

        public RibbonCollection<RibbonTab> Tabs { get; private set; }
    }

    public class RibbonTab : TabPage
    {
        public RibbonTab(string title)
            : base(title)
        {
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
            Controls.Add(flow);
            Panels = new RibbonCollection<RibbonPanel>(flow.Controls.Add);
        }

        public string Title
        {
            get { return Text; }
        }

        public RibbonCollection<RibbonPanel> Panels { get; private set; }
    }

    public class RibbonPanel : GroupBox
    {
        public RibbonPanel()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var flow = new FlowLayoutPanel { Location = new Point(3, 16), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
            Controls.Add(flow);
            Items = new RibbonCollection<RibbonItem>(flow.Controls.Add);
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public RibbonCollection<RibbonItem> Items { get; private set; }
    }

    public abstract class RibbonItem : Button
    {
        public RibbonItemMode Mode { get; set; }

        public int IconIndex { get; set; } = -1;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            RibbonControl ribbon = null;
            for (Control c = Parent; c != null && ribbon == null; c = c.Parent)
                ribbon = c as RibbonControl;
            if (ribbon != null && IconIndex >= 0)
            {
                ImageList = ribbon.ImageList;
                ImageIndex = IconIndex;
            }
            if (Mode == RibbonItemMode.Large)
            {
                TextImageRelation = TextImageRelation.ImageAboveText;
                Size = new Size(72, 64);
            }
        }
    }

    public class RibbonButton : RibbonItem
    {
        public RibbonButton(string text)
        {
            Text = text;
        }
    }

    /// <summary>A list that also puts each added item on its owner's surface.</summary>
    public class RibbonCollection<T> : Collection<T> where T : Control
    {
        private readonly System.Action<T> _show;

        internal RibbonCollection(System.Action<T> show)
        {
            _show = show;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _show(item);
        }
    }
}
