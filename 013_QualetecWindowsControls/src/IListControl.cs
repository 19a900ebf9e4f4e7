namespace Qualetec.Windows.Controls
{
    /// <summary>
    /// A control that shows a bound list and lets one item be picked.
    /// </summary>
    public interface IListControl
    {
        object DataSource { get; set; }

        int SelectedIndex { get; }

        void BeginUpdate();

        void EndUpdate();
    }
}
