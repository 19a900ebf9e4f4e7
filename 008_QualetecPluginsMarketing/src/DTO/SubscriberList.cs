namespace Qualetec.Plugins.Marketing.DTO
{
    /// <summary>
    /// A subscriber list held by the marketing package.
    /// </summary>
    public class SubscriberList
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
