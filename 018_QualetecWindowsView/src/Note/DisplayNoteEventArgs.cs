/*
 * Event data carrying a note's Guid and an x, y position, fixed at construction and read back
 * through get-only properties.
 */
namespace Qualetec.Windows.View.Note
{
    using System;

    public class DisplayNoteEventArgs : EventArgs
    {
        private System.Guid noteId;

        /// <summary>
        /// x and y are stored exactly as given; the constructor makes no range check.
        /// </summary>
        private int x;

        private int y;

        public DisplayNoteEventArgs(System.Guid noteId, int x, int y)
        {
            this.noteId = noteId;
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// NotId returns the noteId passed to the constructor.
        /// </summary>
        public System.Guid NotId
        {
            get
            {
                return noteId;
            }
        }

        public int X
        {
            get
            {
                return x;
            }
        }

        public int Y
        {
            get
            {
                return y;
            }
        }
    }
}
