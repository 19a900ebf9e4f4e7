/*
 * Registers the note form with the form-holder base under a fixed GUID and the display name
 * "Note".
 */
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.Note
{
    public class NoteFormHolder : FormHolder
    {
        public NoteFormHolder()
            : base(Guid.Parse("ddbfb49e-d740-44e8-99e8-04c3a0e97710"))
        {
            this.FormName = "Note";
        }
    }
}
