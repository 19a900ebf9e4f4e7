namespace Qualetec.Windows.Presentation.Note
{
    /// <summary>
    /// Which columns the memo tab shows.
    /// </summary>
    public class MemoControlInfo
    {
        public bool ShowDateEntered { get; set; }

        public bool ShowSubject { get; set; }
    }
}
