namespace Qualetec.Observer
{
    /// <summary>
    /// Where a subscriber's handler runs when the event is published.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread = 0,
        UIThread = 1,
        UiThread = UIThread,
        UserInterface = UIThread,
        BackgroundThread = 2,
        Background = BackgroundThread
    }
}
