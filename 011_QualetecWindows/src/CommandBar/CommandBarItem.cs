using System.Windows.Forms;

namespace Qualetec.Windows.CommandBar
{
    /// <summary>
    /// One menu entry or tool bar button of a command, whose state a CommandState switches.
    /// </summary>
    public class CommandBarItem
    {
        private readonly ToolStripItem _item;

        public CommandBarItem(ToolStripItem item)
        {
            _item = item;
        }

        public bool Visible
        {
            get { return _item.Available; }
            set { _item.Available = value; }
        }

        public bool Enabled
        {
            get { return _item.Enabled; }
            set { _item.Enabled = value; }
        }

        public string Text
        {
            get { return _item.Text; }
            set { _item.Text = value; }
        }
    }
}
