using System;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls.Grid
{
    public delegate void OnDoubleClicked(object sender, DataGridViewCellEventArgs e);

    public delegate void DataGridViewRowFormatingEventHandler(object sender, DataGridViewRowFormatingEventArgs e);

    public delegate void DataGridViewCellValueChangingEventHandler(object sender, DataGridViewCellValueChangingEventArgs e);

    /// <summary>
    /// The row about to be painted, so a handler can set its style.
    /// </summary>
    public class DataGridViewRowFormatingEventArgs : EventArgs
    {
        public DataGridViewRowFormatingEventArgs(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        public int RowIndex { get; private set; }
    }
}
