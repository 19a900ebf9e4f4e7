namespace Qualetec.Observer
{
    /// <summary>
    /// Identifies one subscription; pass it to CompositeEvent.Unsubscribe to end it.
    /// </summary>
    public sealed class SubscriptionToken
    {
    }
}
