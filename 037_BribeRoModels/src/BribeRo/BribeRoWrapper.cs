using System;
using System.Text;
using BribeRo.Helpers;
using BribeRo.Models.Account;
using BribeRo.Models.Sms;
using RestSharp;

namespace BribeRo
{
    /// <summary>
    /// Client of the BribeRo SMS REST API: basic authentication with the API key and secret, a
    /// send-sms call (the SendSmsRequest "message" and "to" fields, numbers joined by commas) and
    /// a get-balance call.
    /// </summary>
    public class BribeRoWrapper
    {
        private readonly ServiceUtility _service;

        public BribeRoWrapper(string apiKey, string apiSecret, string baseUrl)
        {
            var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", apiKey, apiSecret)));
            _service = new ServiceUtility(baseUrl, "Basic " + token);
        }

        public SendSmsResponse SendSms(string message, string[] to)
        {
            var request = new RestRequest("send-sms.json", Method.POST);
            request.AddParameter("message", message);
            request.AddParameter("to", string.Join(",", to));
            return _service.Execute<SendSmsResponse>(request);
        }

        public BalanceResponse GetBalance()
        {
            return _service.Execute<BalanceResponse>(new RestRequest("get-balance.json", Method.GET));
        }
    }
}
