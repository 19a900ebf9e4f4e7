/*
 * Declares a DisplayNote event carrying DisplayNoteEventArgs for grids and controls to raise.
 */
using System;


namespace Qualetec.Windows.View.Note
{
    public interface IDisplayNote
    {
        event EventHandler<DisplayNoteEventArgs> DisplayNote;
    }
}
