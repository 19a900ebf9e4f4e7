/*
 * Contract for an SMS gateway: name, length and recipient limits, balance lookup and sending.
 */
namespace Qualetec.DorlaBex.Service.Common.SMS
{
    public interface ISmsProvider
    {
        string ProviderName { get; }

        int MaxMessageLength { get; }

        int MaxDestinationNumber { get; }
        decimal GetBalance();

        void Send(SMSMessage message);
    }
}
