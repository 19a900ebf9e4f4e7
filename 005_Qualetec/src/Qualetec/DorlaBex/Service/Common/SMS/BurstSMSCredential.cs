/*
 * API key and secret deserialized from the SMS preference JSON.
 */
namespace Qualetec.DorlaBex.Service.Common.SMS
{
    public class BurstSMSCredential
    {
        public string ApiKey { get; set; }

        public string ApiSecret { get; set; }
    }
}
