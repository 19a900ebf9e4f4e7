/*
 * Stands in for the Vodafone NZ SMS gateway (the gateway cannot be had here). The preference is the
 * provider's JSON setting { UserName, Password }. Send records every part of the message, per
 * recipient, in sms.json of the local store; GetBalance answers the credit the store's balance.json
 * holds for the user name (0 when none). The store is the folder named by the appSettings key
 * "VodafoneNZDataFolder" (default: VodafoneNZ next to this assembly).
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Newtonsoft.Json;

namespace Qualetec.DorlaBex.Service.Common.SMS
{
    public class VodafoneNZ : ISmsProvider
    {
        private const int MaxMsgLength = 160;
        private const int MaxDestNumber = 100;
        private readonly VodafoneNZCredential credential;

        public VodafoneNZ(string preference)
        {
            if (string.IsNullOrWhiteSpace(preference))
            {
                throw new ArgumentNullException("preference");
            }
            credential = JsonConvert.DeserializeObject<VodafoneNZCredential>(preference);
        }

        public string ProviderName
        {
            get { return "Vodafone NZ"; }
        }

        public int MaxMessageLength
        {
            get { return MaxMsgLength; }
        }

        public int MaxDestinationNumber
        {
            get { return MaxDestNumber; }
        }

        public decimal GetBalance()
        {
            decimal balance;
            var balances = Read<Dictionary<string, decimal>>("balance.json");
            return balances.TryGetValue(credential.UserName ?? "", out balance) ? balance : 0m;
        }

        public void Send(SMSMessage sms)
        {
            if (sms == null)
            {
                throw new ArgumentNullException("message");
            }
            if (string.IsNullOrWhiteSpace(credential.UserName) || string.IsNullOrWhiteSpace(credential.Password))
            {
                throw new Exception("Vodafone NZ user name and password are required.");
            }

            var log = Read<List<object>>("sms.json");
            foreach (var to in sms.To)
            {
                foreach (var part in sms.Message.SplitByLength(MaxMsgLength))
                {
                    log.Add(new { credential.UserName, To = to, Message = part, Sent = DateTime.Now });
                }
            }
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "sms.json"), JsonConvert.SerializeObject(log, Formatting.Indented));
        }

        private static string Folder
        {
            get
            {
                var folder = ConfigurationManager.AppSettings["VodafoneNZDataFolder"];
                return string.IsNullOrWhiteSpace(folder) ? Path.Combine(Path.GetDirectoryName(typeof(VodafoneNZ).Assembly.Location), "VodafoneNZ") : folder;
            }
        }

        private static T Read<T>(string fileName) where T : new()
        {
            var path = Path.Combine(Folder, fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T() : new T();
        }

        private class VodafoneNZCredential
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }
    }
}
