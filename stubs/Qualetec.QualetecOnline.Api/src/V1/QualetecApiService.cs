/*
 * Stands in for the QualetecOnline API client, version 1 (the online service cannot be had here).
 * Only what the business layer calls: Vehicles.Get, SMS.Send and Account.GetBalance, each answered
 * from the local store (see LocalStore).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.QualetecOnline.Api.V1.Models;

namespace Qualetec.QualetecOnline.Api.V1
{
    public class QualetecApiService
    {
        public QualetecApiService(UserCredential credential)
        {
            if (credential == null || string.IsNullOrWhiteSpace(credential.Key))
            {
                throw new ArgumentNullException("credential");
            }
            Credential = credential;
            Vehicles = new VehicleResource();
            SMS = new SmsResource(credential);
            Account = new AccountResource();
        }

        public UserCredential Credential { get; private set; }
        public VehicleResource Vehicles { get; private set; }
        public SmsResource SMS { get; private set; }
        public AccountResource Account { get; private set; }
    }

    public class GetVehicleRequest
    {
        public string Basic { get; set; }
        public string Cache { get; set; }
        public string Plate { get; set; }
        public string Key { get; set; }
    }

    public class SendSMSRequest
    {
        public string To { get; set; }
        public string Message { get; set; }
        public int Provider { get; set; }
    }

    public class GetApiAccountBalanceRequest
    {
        public int AccountType { get; set; }
        public string Key { get; set; }
    }

    public class ApiResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    public class BalanceResult : ApiResult
    {
        public long Balance { get; set; }
    }

    public class VehicleResource
    {
        /// <summary>Looks the plate up in the local vehicle register; null when it holds no such plate.</summary>
        public ApiCall<VehicleRootObject> Get(GetVehicleRequest request)
        {
            return new ApiCall<VehicleRootObject>(() =>
            {
                var plate = Normalise(request.Plate);
                var vehicle = LocalStore.Read<List<Vehicle>>("vehicles.json").FirstOrDefault(v => Normalise(v.Plate) == plate);
                return vehicle == null ? null : new VehicleRootObject { Vehicle = vehicle };
            });
        }

        private static string Normalise(string plate)
        {
            return (plate ?? "").Replace(" ", "").ToUpperInvariant();
        }
    }

    public class SmsResource
    {
        private readonly UserCredential credential;

        internal SmsResource(UserCredential credential)
        {
            this.credential = credential;
        }

        /// <summary>Records the message in the local store.</summary>
        public ApiCall<ApiResult> Send(SendSMSRequest request)
        {
            return new ApiCall<ApiResult>(() =>
            {
                if (string.IsNullOrWhiteSpace(request.To) || string.IsNullOrEmpty(request.Message))
                {
                    return new ApiResult { Success = false, Message = "Destination and message are required." };
                }
                LocalStore.Append("sms.json", new { Key = credential.Key, request.To, request.Message, request.Provider, Sent = DateTime.Now });
                return new ApiResult { Success = true };
            });
        }
    }

    public class AccountResource
    {
        /// <summary>Answers the balance the local store holds for the key and account type (0 when none).</summary>
        public ApiCall<BalanceResult> GetBalance(GetApiAccountBalanceRequest request)
        {
            return new ApiCall<BalanceResult>(() =>
            {
                var accounts = LocalStore.Read<Dictionary<string, Dictionary<int, long>>>("accounts.json");
                Dictionary<int, long> balances;
                long balance = 0;
                if (request.Key != null && accounts.TryGetValue(request.Key, out balances))
                {
                    balances.TryGetValue(request.AccountType, out balance);
                }
                return new BalanceResult { Success = true, Balance = balance };
            });
        }
    }
}
