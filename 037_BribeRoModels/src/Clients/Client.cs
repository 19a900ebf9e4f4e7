/*
 * Describes a client account: name, contact, email and msisdn, currency and time zone, pricing
 * settings, API credentials, running totals and balance. Each value maps to a snake_case JSON key.
 * The numbers and flags are non-nullable, so when they are not set they read as zero or false.
 */
using System;
using System.Runtime.Serialization;

namespace BribeRo.Models.Clients
{
    [DataContract]
    public class Client : ResponseBase
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "contact")]
        public string Contact { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "msisdn")]
        public string Msisdn { get; set; }

        [DataMember(Name = "currency")]
        public string Currency { get; set; }

        [DataMember(Name = "timezone")]
        public string TimeZone { get; set; }

        /// <summary>
        /// This date is nullable, unlike the other dates in these models, so a client can carry no
        /// creation date at all.
        /// </summary>
        [DataMember(Name = "created")]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "client_pays")]
        public bool ClientPays { get; set; }

        [DataMember(Name = "sms_margin")]
        public float SmsMargin { get; set; }

        [DataMember(Name = "base_rate")]
        public float BaseRate { get; set; }

        [DataMember(Name = "number_margin")]
        public float NumberMargin { get; set; }

        /// <summary>
        /// The API key and secret are held as plain strings on this model, next to the rest of the
        /// client data.
        /// </summary>
        [DataMember(Name = "apikey")]
        public string ApiKey { get; set; }

        [DataMember(Name = "apisecret")]
        public string ApiSecret { get; set; }

        [DataMember(Name = "recharge_amount")]
        public float RechargeAmount { get; set; }

        /// <summary>
        /// The total_ counts and sums come from the service; nothing in this model derives or
        /// checks them.
        /// </summary>
        [DataMember(Name = "total_lists")]
        public int TotalLists { get; set; }

        [DataMember(Name = "total_sms")]
        public int TotalSms { get; set; }

        [DataMember(Name = "total_contacts")]
        public int TotalContacts { get; set; }

        [DataMember(Name = "total_spend")]
        public float TotalSpend { get; set; }

        [DataMember(Name = "total_revenue")]
        public float TotalRevenue { get; set; }

        [DataMember(Name = "credits_based")]
        public bool CreditsBased { get; set; }

        [DataMember(Name = "balance")]
        public float Balance { get; set; }
    }
}
