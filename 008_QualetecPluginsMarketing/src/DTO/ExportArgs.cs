using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Plugins.Marketing.DTO
{
    /// <summary>
    /// What to export: the customers and the subscriber list they go to.
    /// </summary>
    public class ExportArgs
    {
        public SubscriberList List { get; set; }

        public Customer[] Customers { get; set; }
    }
}
