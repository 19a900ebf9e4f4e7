/*
 * Wraps a RestSharp client bound to one base URL that sends the same Authorization and JSON Accept
 * headers with each request. Execute runs a request and turns the body into a caller-chosen type
 * with Json.NET. Before that, it reshapes recipient-error bodies so that they fit
 * SendSmsResponseError.
 */
using System;
using System.Linq;
using SimpleRestSharp = RestSharp;
using RestSharp;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace BribeRo.Helpers
{
    class ServiceUtility
    {
        private readonly SimpleRestSharp.RestClient _client;

        public ServiceUtility(string baseUrl, string authHeader)
        {
            _client = new SimpleRestSharp.RestClient
            {
                BaseUrl = new Uri(baseUrl)
            };
            _client.AddDefaultHeader("Authorization", authHeader);
            _client.AddDefaultHeader("Accept", "application/json");
        }

        public T Execute<T>(SimpleRestSharp.RestRequest request)
        {
            var response = _client.Execute(request);

            // A transport failure is rethrown as a plain Exception, with the original kept as the
            // inner exception.
            if (response.ErrorException != null)
            {
                throw new Exception(response.ErrorException.Message, response.ErrorException);
            }

            var responseContent = response.Content;

            // For example, {"code":"RECIPIENTS_ERROR","description":{"fails":["1"]}} becomes
            // {"code":"RECIPIENTS_ERROR","description":"Recipients
            // Error","invalids":{"fails":["1"]}}, which moves the object into Invalids. Every
            // description key in the body is rewritten this way.
            if (responseContent.Contains("RECIPIENTS_ERROR"))
            {
                var regex1 = new Regex("description\":");
                responseContent = regex1.Replace(responseContent, "description\":\"Recipients Error\",\"invalids\":");
            }

            var result = JsonConvert.DeserializeObject<T>(responseContent);

            return result;
        }
    }
}
