using System.Windows.Forms;
using Qualetec.Windows.Plugins.Builder;

namespace Qualetec.Windows.Presentation.Note.Controls
{
    /// <summary>
    /// Builds the memo tab: the notes grid with the columns MemoControlInfo asks for.
    /// </summary>
    public class MemoControlBuilder : ControlBuilder
    {
        private readonly MemoControlInfo _info;

        public MemoControlBuilder(MemoControlInfo info)
        {
            _info = info;
        }

        public override Control Create()
        {
            return new NoteGrid { ShowDateEntered = _info.ShowDateEntered, ShowSubject = _info.ShowSubject, Dock = DockStyle.Fill };
        }
    }
}
