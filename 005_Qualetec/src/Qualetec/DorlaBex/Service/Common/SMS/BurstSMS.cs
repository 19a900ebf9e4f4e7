/*
 * Sends text messages and reads the account balance through the BribeRo wrapper, using an API
 * key and secret parsed from a JSON preference string. Send splits each message into parts no
 * longer than MaxMessageLength and sends every part to every recipient as a separate request. The
 * first failing request throws and stops the remaining sends.
 */
using System;
using Newtonsoft.Json;
using BribeRo;
using BribeRo.Models.Account;

namespace Qualetec.DorlaBex.Service.Common.SMS
{
    public class BurstSMS : ISmsProvider
    {
        private const int MaxMsgLength = 160;
        private const int MaxDestNumber = 100;
        private const string Provider = "BurstSMS NZ";
        private BurstSMSCredential credential;
        private BribeRoWrapper manager;

        /// <summary>
        /// The preference must be JSON with ApiKey and ApiSecret, as in BurstSMSCredential; a null
        /// or blank string throws ArgumentNullException.
        /// </summary>
        public BurstSMS(string preference)
        {
            if (String.IsNullOrWhiteSpace(preference))
            {
                throw new ArgumentNullException("preference");
            }

            this.credential = BuildCredential(preference);
            this.manager = new BribeRoWrapper(credential.ApiKey, credential.ApiSecret, "https://api.bribero.com/");
        }

        public int MaxDestinationNumber
        {
            get { return MaxDestNumber; }
        }

        public int MaxMessageLength
        {
            get { return MaxMsgLength; }
        }

        public string ProviderName
        {
            get { return Provider; }
        }

        public Decimal GetBalance()
        {
            return this.RequestBalance();
        }

        public void Send(SMSMessage sms)
        {
            if(sms == null)
            {
                throw new ArgumentNullException("message");
            }

            var parts = sms.Message.SplitByLength(this.MaxMessageLength);

            // Two recipients and a message split into three parts make six requests, each with one
            // destination number.
            foreach (var tmp in sms.To)
            {
                var number = tmp.ConvertToInternationFormat("64");
                foreach (var msg in parts)
                {
                    SendSMS(number, msg);
                }
            }
        }

        private void SendSMS(string destination, string message)
        {
            var response = manager.SendSms(message, new[] { destination });
            // An exception is thrown only when the response carries an error with a description
            // and a code other than SUCCESS in any letter case; anything else counts as sent.
            if (response.Error != null &&
                !string.IsNullOrWhiteSpace(response.Error.Description) &&
                !response.Error.Code.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new Exception(response.Error.Description);
            }
        }

        private decimal RequestBalance()
        {
            return (decimal)this.manager.GetBalance().Balance;
        }

        private BurstSMSCredential BuildCredential(string preference)
        {
            return JsonConvert.DeserializeObject<BurstSMSCredential>(preference);
        }
    }
}
